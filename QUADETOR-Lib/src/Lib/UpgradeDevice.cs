/*
 * Upgrades a connected device's firmware from a .frm image file or from a .cab archive that holds
 * a manifest.ini and several .frm images. Upgrade is the entry point and runs everything
 * synchronously on the caller's thread. CheckCabFile picks the .cab entry whose header byte 50
 * matches the device's bootloader. CheckFile, through OpenFile, loads the image into FileData and
 * compares its hardware and software versions with the device. UpgradeNAND or UpgradeFLASH then
 * streams the image in 1024-byte blocks built by PripravBootData. Each report sends a copy of the
 * shared dp object (progress, status text, numeric Result) to UpgradeEvent subscribers, and fields
 * set by one step (cabId, fileInfo, FileData, FileDelka, SVN, HW, force) are read by later steps,
 * so this call order is required.
 */
using cab;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using static QUADETOR.Structures.UniversalConfigs;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace QUADETOR.Lib
{
    /// <summary>
    /// One instance serves one upgrade at a time: Upgrade overwrites devM, file, useNand and force
    /// on each call, while dp is never recreated and keeps earlier values until a step sets them
    /// again.
    /// </summary>
    public class UpgradeDevice
    {
        /// <summary>
        /// Used only by the exception handlers in OpenFile, CheckFile and UpgradeNAND.
        /// </summary>
        protected static ILog log = LogManager.GetLogger(typeof(UpgradeDevice));
        /// <summary>
        /// Each report hands handlers a separate EventClass copy, so later changes to dp do not
        /// alter an event already raised.
        /// </summary>
        public delegate void UpgradeDeviceEventHandler(EventClass d);
        public class EventClass
        {
            /// <summary>
            /// Percentage from 0 to 100: ReportProgress derives it from the current block offset,
            /// and both upgrade paths set 100 at the end sequence.
            /// </summary>
            public int progress;
            public string progressS;
            /// <summary>
            /// True only for console reports; then ConsoleText holds whole lines to print, or
            /// ConsoleAppendText holds one short fragment, and the other stays null.
            /// </summary>
            public bool ConsoleReport;
            public string[] ConsoleText;
            public string ConsoleAppendText;
            /// <summary>
            /// Stays 1 until a step sets an outcome. Values set by this code: 0 for success and
            /// also for a device that already has newer firmware; -1 bad file; -2 hardware too old;
            /// -3 communication failure; -4 incompatible firmware; -5 bootloader exit, reset
            /// refusal or exception; -6 failed end check; -7 no identify answer after upgrade; -8
            /// version mismatch; -9 config or cab content problem; -10 insufficient permission.
            /// </summary>
            public int Result = 1;

            public EventClass() { }

            /// <summary>
            /// Copies only Result, progress and progressS; the console fields stay at their
            /// defaults so each report sets its own through an object initializer.
            /// </summary>
            public EventClass(EventClass e)
            {
                Result = e.Result;
                progress = e.progress;
                progressS = e.progressS;
            }
        }

        public event UpgradeDeviceEventHandler UpgradeEvent;
        /// <summary>
        /// Private relay; on first use it is wired once to a lambda that reads UpgradeEvent at call
        /// time, so subscribers added later are still reached.
        /// </summary>
        private event UpgradeDeviceEventHandler _UpgradeEvent;
        private void _UpgradeState(EventClass d)
        {
            if (_UpgradeEvent == null)
                _UpgradeEvent += (e) => { UpgradeEvent?.Invoke(e); };
            // Invoked through BeginInvoke with no callback and no state; nothing here waits for or
            // reads the result.
            _UpgradeEvent.BeginInvoke(d, null, null);
        }

        /// <summary>
        /// Set by Upgrade; every device read, write, reset, connect and disconnect below goes
        /// through it.
        /// </summary>
        public DeviceManager devM;
        /// <summary>
        /// Mutable state of the running upgrade; the Report methods never send it directly, only
        /// copies of it.
        /// </summary>
        public EventClass dp = new EventClass();

        /// <summary>
        /// Image path; an ending of ".cab" (case-sensitive) selects the archive path in
        /// CheckCabFile and OpenFile.
        /// </summary>
        public string? file;
        private bool useNand = true;
        /// <summary>
        /// Set from the caller in Upgrade and can also be turned on by header byte 50 in OpenFile;
        /// nothing here turns it off again.
        /// </summary>
        private bool force;
        /// <summary>
        /// Index into fileInfo of the chosen .frm entry, or -1 when there is none or the file is
        /// not a .cab.
        /// </summary>
        private int cabId = -1;

        private int FileVersion;
        private int SVN;
        private int HW;
        /// <summary>
        /// Holds the image plus 3000 zero bytes, so the header offsets read in OpenFile (up to 75)
        /// and the 1024-byte copies in PripravBootData stay inside the array even for short files
        /// and the last, partial block.
        /// </summary>
        private byte[] FileData = new byte[0];
        /// <summary>
        /// Real image length in bytes; the send loops stop at it and progress is measured against
        /// it.
        /// </summary>
        private int FileDelka;

        /// <summary>
        /// Filled only by CheckCabFile; OpenFile reads the entry at cabId from fileInfo.
        /// </summary>
        private cab.CabInfo? cabInfo;
        private IList<CabFileInfo>? fileInfo;
        private TINI? manifest;

        /// <summary>
        /// MinValue lets the first throttled report of each kind go out at once.
        /// </summary>
        private DateTime lastConsoleAppend = DateTime.MinValue;
        private DateTime lastProgressReport = DateTime.MinValue;

        public UpgradeDevice()
        {
        }

        /// <summary>
        /// Reads count bytes into buffer from its start with as many Read calls as the stream needs (a
        /// cab entry's decompressing stream may return fewer bytes a call than asked); only the stream's
        /// end stops it early.
        /// </summary>
        public static void ReadFull(Stream s, byte[] buffer, int count)
        {
            int rd = 0, n;
            // The Read call is made only while rd < count, so no further read is issued once the
            // buffer is full.
            while (rd < count && (n = s.Read(buffer, rd, count - rd)) > 0)
                rd += n;
        }

        private void ReportState()
        {
            // Unthrottled: state changes always reach subscribers.
            _UpgradeState(new EventClass(dp));
        }
        private void ReportProgress(int p)
        {
            // Calls within 500 ms of the last sent progress report are dropped, not queued; this
            // timer is separate from the console-append one.
            if((DateTime.Now - lastProgressReport).TotalMilliseconds < 500)
                return;
            lastProgressReport = DateTime.Now;
            _UpgradeState(new EventClass(dp) { progress = p });
        }
        private void ReportConsole(params string[] s)
        {
            // Unthrottled; each string becomes one console line.
            _UpgradeState(new EventClass(dp) { ConsoleReport = true, ConsoleText = s });
        }
        private void AppendConsole(string s)
        {
            // Same 500 ms drop rule as ReportProgress, with its own timestamp, so the block
            // counter in the console thins out on fast links.
            if ((DateTime.Now - lastConsoleAppend).TotalMilliseconds < 500)
                return;
            lastConsoleAppend = DateTime.Now;
            _UpgradeState(new EventClass(dp) { ConsoleReport = true, ConsoleAppendText = s });
        }


        /// <summary>
        /// Loads the image into FileData and decodes its header into HW, SVN and FileVersion;
        /// returns false for an unreadable or unrecognised file, and any exception is logged and
        /// also gives false.
        /// </summary>
        private bool OpenFile()
        {
            try
            {
                if (file!.EndsWith(".cab"))
                {
                    // CheckCabFile must have run first and chosen an entry; otherwise there is
                    // nothing to load.
                    if (cabId == -1)
                    {
                        ReportConsole("Compatible frm not faund.");
                        return false;
                    }
                    Stream f = fileInfo![cabId].OpenRead();
                    FileDelka = (int)f.Length;
                    // The entry is read with ReadFull because a decompressing stream may return
                    // fewer bytes per call.
                    FileData = new byte[f.Length + 3000];
                    ReadFull(f, FileData, FileDelka);
                    f.Close();
                    f.Dispose();
                }
                else
                {
                    BinaryReader Fr = new BinaryReader(File.Open(file!, FileMode.Open, FileAccess.Read, FileShare.Read));
                    FileData = Fr.ReadBytes((int)Fr.BaseStream.Length);
                    // Pads the plain-file image with the same 3000 zero bytes as the cab path;
                    // FileDelka keeps the real length.
                    Array.Resize(ref FileData, (int)Fr.BaseStream.Length + 3000);
                    FileDelka = (int)Fr.BaseStream.Length;
                    Fr.Close();
                }

                // Reset before decoding so values from a previous run cannot survive.
                HW = 0;
                SVN = 0;
                FileVersion = 0;
                // An old-format file carries all three marker bytes ('S', 16, 129); it has no
                // version fields, so HW, SVN and FileVersion stay 0. Any other file must hold them.
                if ((FileData[12] != 'S') || (FileData[15] != 16) || (FileData[18] != 129))
                {
                    // Bytes 61 to 63 must be exactly 105, 22, 18 for byte 64 to count as the
                    // format version; otherwise FileVersion stays 0 and the file is rejected
                    // below.
                    if ((FileData[61] == 105) && (FileData[62] == 22) && (FileData[63] == 18))
                        FileVersion = FileData[64];
                    if (FileVersion >= 1)
                    {
                        // Two-byte big-endian software version: bytes 0x01 and 0x2C give 256 + 44
                        // = 300.
                        SVN = (FileData[70] * 256) + FileData[71];
                        HW = FileData[75];
                    }
                    else
                    {
                        ReportConsole(Resources.GlobalTR.BadFile);
                        return false;
                    }
                }
                // Byte 20 only adds a warning line (1 or 2); the upgrade still goes ahead.
                if (FileData[20] == 1)
                    ReportConsole(Resources.GlobalTR.DataInTheDeviceWillBeLost + " " + Resources.GlobalTR.PleaseCreateABackupBeforeContinuing);
                if (FileData[20] == 2)
                    ReportConsole(Resources.GlobalTR.AllDataAndSettingsInTheDeviceWillBeLost + " " + Resources.GlobalTR.PleaseCreateABackupBeforeContinuing);
                // Byte 50 is the same offset CheckCabFile compares with the device bootloader; the
                // value 62 here forces the upgrade.
                if (FileData[50] == 62)
                    force = true;

                return true;
            }
            catch (Exception e)
            {
                log.Error(e);
                return false;
            }
        }


        /// <summary>
        /// Loads the image and compares its versions with the identified device. Returning false
        /// ends Upgrade, with dp.Result set to -1, -2 or 0; an exception from the version parsing
        /// is logged and treated as a bad file.
        /// </summary>
        private bool CheckFile()
        {
            dp.progress = 0;
            dp.progressS = "Checking File";
            ReportState();

            if (!OpenFile())
            {
                dp.Result = -1;
                dp.progressS = Resources.GlobalTR.BadFile;
                ReportState();
                return false;
            }

            try
            {
                // Version source: SVN from the header when present, otherwise the last
                // dot-separated field of the file name.
                int codever = 0;
                if (FileVersion >= 1)
                    codever = SVN;
                if (codever == 0)
                {
                    string s = Path.GetFileNameWithoutExtension(file!);
                    int p = s.LastIndexOf('_');
                    if (p != -1)
                    {
                        s = s.Substring(p + 1);
                        string[] ss = s.Split('.');
                        Convert.ToInt32(ss[0]);
                        Convert.ToInt32(ss[1]);
                        Convert.ToInt32(ss[2]);
                        codever = Convert.ToInt32(ss[3]);
                    }
                }
                // With no version (no header SVN and no '_' in the name) all device comparisons
                // are skipped and the file is accepted.
                if (codever != 0)
                {
                    // An unidentified device is reported but not refused; the upgrade continues
                    // without version checks.
                    if (devM.ident == null)
                    {
                        ReportConsole(Resources.GlobalTR.NotIdentified);
                        return true;
                    }
                    ReportConsole(Resources.GlobalTR.DeviceFW + ":\t\t" + devM.ident.SoftwareVersion.ToString(), Resources.GlobalTR.FileFW + ":\t\t" + codever.ToString());

                    // Only a device hardware version lower than the file's HW blocks the upgrade;
                    // with HW 0 (old-format files) this never happens.
                    if (devM.ident.HardwareVersion < HW)
                    {
                        devM.Disconnect(false);
                        ReportConsole(String.Format(Resources.GlobalTR.FWIsNotCompatibleWithHWVersionLowerThan0, HW) + " (" + Resources.GlobalTR.DeviceHWVersion + ": " + devM.ident.HardwareVersion.ToString() + ")", "Upgrade aborted.");
                        dp.progressS = String.Format(Resources.GlobalTR.FWIsNotCompatibleWithHWVersionLowerThan0, HW);
                        dp.Result = -2;
                        ReportState();
                        return false;
                    }


                    // Equal versions count as newer on the device, so reinstalling the same build
                    // needs force.
                    if (devM.ident.SoftwareVersion >= codever)
                    {
                        if (!force)
                        {
                            devM.Disconnect(false);
                            ReportConsole(Resources.GlobalTR.DeviceHasNewerFWUpgradeAborted);
                            dp.progressS = Resources.GlobalTR.DeviceHasNewerFWUpgradeAborted;
                            // Uses 0, the same Result the success paths set, with progressS
                            // carrying the reason.
                            dp.Result = 0;
                            ReportState();
                            return false;
                        }
                        else
                        {
                            ReportConsole(Resources.GlobalTR.DeviceHasNewerFWUpgradeWasForced);
                        }
                    }

                }

                return true;
            }
            catch (Exception e)
            {
                log.Error(e);
            }

            // Reached only after an exception in the block above.
            dp.progressS = Resources.GlobalTR.BadFile;
            dp.Result = -1;
            ReportState();
            return false;
        }

        /// <summary>
        /// For a .cab file only: reads the bootloader version from the device config, requires a
        /// manifest.ini entry and sets cabId to the first .frm entry matching that version. Plain
        /// files pass straight through.
        /// </summary>
        private bool CheckCabFile()
        {
            // Reset every run so OpenFile never uses an entry chosen for an earlier archive.
            cabId = -1;
            if (!file!.EndsWith(".cab"))
                return true;

            if (devM.uni == null)
            {
                ReportConsole("Read config failed.", "Upgrade aborted.");
                dp.progressS = "Read config failed.";
                dp.Result = -9;
                ReportState();
                return false;
            }

            // The config is fetched from the device only when nothing is cached yet.
            if (devM.uni.lInfoData.Count == 0)
                devM.uni.UpdateConfig(UniversalConfigs.EDataType.Config);
            // Integer division by 256 keeps the high byte: a value of 773 (0x0305) gives 3, the
            // value compared with byte 50 of each .frm header.
            int boot = devM.uni.GetValue<int>(1, "BootloaderVersion2", 0) / 256;

            cabInfo = new CabInfo(file!);
            fileInfo = cabInfo.GetFiles();
            int mid = -1;
            // First entry named manifest.ini wins; the name match is exact and case-sensitive.
            for (int i = 0; i < fileInfo.Count; i++)
            {
                if (fileInfo[i].Name == "manifest.ini")
                {
                    mid = i;
                    break;
                }
            }
            if (mid == -1)
            {
                ReportConsole("Wrong cab file content.", "Upgrade aborted.");
                dp.progressS = "Wrong cab file content.";
                dp.Result = -9;
                ReportState();
                return false;
            }

            StreamReader r = fileInfo![mid].OpenText();
            string data = r.ReadToEnd();
            r.Close();
            r.Dispose();

            // The manifest is parsed and kept in the manifest field; the entry choice below relies
            // only on the .frm headers.
            manifest = new TINI(data, true);

            // Header buffer shared by all .frm entries in the scan.
            byte[] hx = new byte[100];
            for (int i = 0; i < fileInfo.Count; i++)
            {
                if (fileInfo[i].Name.EndsWith(".frm"))
                {
                    Stream f = fileInfo![i].OpenRead();
                    // Only entries longer than 1024 bytes have their first 100 bytes read into hx.
                    if (f.Length > 1024)
                    {
                        ReadFull(f, hx, 100);
                    }
                    f.Close();
                    f.Dispose();

                    // The first .frm entry in archive order whose byte 50 matches wins; later
                    // matches are ignored.
                    if (hx[50] == boot)
                    {
                        cabId = i;
                        break;
                    }
                }
            }

            if (cabId == -1)
            {
                ReportConsole(Resources.GlobalTR.FirmwareIsIncompatible, "Upgrade aborted.");
                dp.progressS = Resources.GlobalTR.FirmwareIsIncompatible;
                dp.Result = -4;
                ReportState();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Asks the device for its bootloader status, with one retry; null means both requests got
        /// no answer.
        /// </summary>
        private SmpBootloaderVersion? GetOdpoved()
        {
            SmpBootloaderVersion? h = devM.GetData<SmpBootloaderVersion>();
            if (h == null)
                h = devM.GetData<SmpBootloaderVersion>();
            return h;
        }

        /// <summary>
        /// Sends one prepared block with up to three attempts and returns the bootloader's reply or
        /// null. Exceptions are not caught here; the send loops catch them.
        /// </summary>
        private SmpBootloaderData? GetBootloaderData(ref byte[] BootData)
        {
            SmpBootloaderData? h = devM.GetData<SmpBootloaderData>(BootData);
            if (h == null)
                h = devM.GetData<SmpBootloaderData>(BootData);
            if (h == null)
                h = devM.GetData<SmpBootloaderData>(BootData);
            return h;
        }

        /// <summary>
        /// Fills the 1028-byte BootData frame for the block at file offset cur: a 2-byte
        /// little-endian block number, 1024 image bytes, then a 2-byte checksum.
        /// </summary>
        private void PripravBootData(int cur, ref byte[] FileData, ref byte[] BootData)
        {
            if (cur == 0)
            {
                // Offset 0 is the header block and carries 0xFFFF instead of a number.
                BootData[0] = 0xFF;
                BootData[1] = 0xFF;
            }
            else
            {
                // The numbering starts at offset 1024, so block n covers offset (n + 1) * 1024.
                // For cur = 307200 the number is 299, written as 43 and 1 (43 + 1 * 256).
                BootData[0] = (byte)(((cur - 1024) / 1024) % 256);
                BootData[1] = (byte)(((cur - 1024) / 1024) / 256);
            }
            // Callers keep cur below FileDelka + 1024, so with the 3000-byte padding this copy
            // stays inside FileData.
            Array.Copy(FileData, cur, BootData, 2, 1024);
            UInt16 word = 0;
            UInt16 CRC = 0;
            // Sums 512 little-endian 16-bit words with UInt16 wrap-around, so the checksum is the
            // sum modulo 65536; bytes 0x01, 0x02 add 0x0201.
            for (int i = 0; i < 512; i++)
            {
                word = BootData[2 + (2 * i) + 1];
                word <<= 8;
                word += BootData[2 + (2 * i)];
                CRC += word;
            }
            BootData[1026] = (byte)(CRC % 256);
            BootData[1027] = (byte)(CRC / 256);
        }

        /// <summary>
        /// NAND upgrade: resets the device into its NAND bootloader, sends the header, streams
        /// every block from offset 1024, then checks the end status, restarts the device and
        /// confirms the new software version. dp.Result carries the outcome; any exception gives
        /// -5.
        /// </summary>
        private bool UpgradeNAND()
        {
            dp.progress = 0;
            dp.progressS = "Upgrade Started";
            ReportState();

            SmpBootloaderVersion? bl;
            int cur = 0;
            byte[] BootData = new byte[1028];
            SmpBootloaderData? BootRspData;
            int chyba = 0;

            try
            {
                dp.progressS = "Reset To Upgrade NAND";
                ReportState();

                // The NAND2 reset is tried first and the older NAND reset only when it is refused.
                if (!devM.ResetCmd(SmpDevice.SmpResetCodes.RESET_TO_UPGRADE_NAND2))
                    devM.ResetCmd(SmpDevice.SmpResetCodes.RESET_TO_UPGRADE_NAND);
                // An error value of 8 after the reset request ends the upgrade as a permission
                // failure.
                if (devM.devOp.Err == 8)
                {
                    devM.Disconnect(false);
                    ReportConsole(Resources.GlobalTR.UserHasNotSufficientPermission);
                    dp.progressS = Resources.GlobalTR.UserHasNotSufficientPermission;
                    dp.Result = -10;
                    ReportState();
                    return false;
                }

                // The bootloader must report STATB_WAIT before anything is sent.
                bl = GetOdpoved();
                if ((bl == null) || (bl.state != (int)SmpBootloaderVersion.State.STATB_WAIT))
                {
                    devM.Disconnect(false);
                    ReportConsole(Resources.GlobalTR.UpgradeFailed);
                    dp.progressS = Resources.GlobalTR.UpgradeFailed;
                    dp.Result = -3;
                    ReportState();
                    return false;
                }

                ReportConsole(Resources.GlobalTR.SendHeader);
                dp.progressS = "Send Header";
                ReportState();
                // The header reply itself is not inspected; the bootloader state read next
                // decides.
                PripravBootData(0, ref FileData, ref BootData);
                BootRspData = GetBootloaderData(ref BootData);
                bl = GetOdpoved();
                // WRONG_FILE is checked before the general state test so an incompatible image
                // gets its own result, -4.
                if ((bl != null) && (bl.state == (int)SmpBootloaderVersion.State.WRONG_FILE))
                {
                    devM.Disconnect(false);
                    ReportConsole(Resources.GlobalTR.FirmwareIsIncompatible);
                    dp.progressS = Resources.GlobalTR.FirmwareIsIncompatible;
                    dp.Result = -4;
                    ReportState();
                    return false;
                }
                if ((bl == null) || (bl.state != (int)SmpBootloaderVersion.State.STATB_READY_FLASH))
                {
                    devM.Disconnect(false);
                    ReportConsole(Resources.GlobalTR.UpgradeFailed);
                    dp.progressS = Resources.GlobalTR.UpgradeFailed;
                    dp.Result = -3;
                    ReportState();
                    return false;
                }
                int error;
                ReportConsole(Resources.GlobalTR.SendingFirmware);
                dp.progressS = "Sending Firmware";
                ReportState();
                // Offset 1024 is block 0; the header already went out at offset 0.
                cur = 1024;

                // Each pass sends one block until it is acknowledged. The inner loop may move cur
                // and decide how far it advances afterwards.
                while (cur < FileDelka)
                {
                    error = 0;
                    chyba = 0;
                    PripravBootData(cur, ref FileData, ref BootData);
                    // Up to 8 attempts per block, since chyba restarts at 0 for every block; a
                    // clean reply (Chyba false) leaves the loop.
                    for (; ; )
                    {
                        // Console numbers are cur / 1024, which is the block number plus 1; the
                        // WrongSegment messages use the same scale.
                        AppendConsole((cur / 1024) + ",");
                        // cur 51200 of FileDelka 102400 reports 50.
                        ReportProgress((int)((float)cur / FileDelka * 100f));

                        // An exception while sending counts as a missing reply, so the retry and
                        // reconnect rules below apply.
                        try
                        {
                            BootRspData = GetBootloaderData(ref BootData);

                        }
                        catch
                        {
                            BootRspData = null;
                        }
                        if ((BootRspData != null) && (!BootRspData.Chyba))
                            break;

                        // Error code 48 is handled only once per block, while error is still 0.
                        if ((BootRspData != null) && BootRspData.Chyba && (BootRspData.KodChyby == 48) && (error == 0))
                        {
                            // A block number K reported in KodChyby2 (1 to 2047) moves cur to (K +
                            // 1) * 1024, the offset of block K, and sending goes on from there.
                            if ((BootRspData.KodChyby2 != 0) && (BootRspData.KodChyby2 < 2048))
                            {
                                error = 2;
                                cur = (BootRspData.KodChyby2 + 1) * 1024;
                                PripravBootData(cur, ref FileData, ref BootData);
                                ReportConsole(Resources.GlobalTR.WrongSegment + ": " + (BootRspData.KodChyby2 + 1));
                            }
                            else
                            {
                                // Otherwise the next block is prepared instead; error = 1 makes
                                // cur advance by 2048 after that block is acknowledged.
                                error = 1;
                                PripravBootData(cur + 1024, ref FileData, ref BootData);
                                ReportConsole(Resources.GlobalTR.WrongSegment + ": " + ((cur + 1024) / 1024));
                            }
                        }

                        // Error code 10 ends the upgrade at once with -5, without a further retry.
                        if ((BootRspData != null) && BootRspData.Chyba && (BootRspData.KodChyby == 10))
                        {
                            ReportConsole(Resources.GlobalTR.UpgradeFailed + " (" + Resources.GlobalTR.UpgradeFunctionExited + " - 10)");
                            dp.progressS = Resources.GlobalTR.UpgradeFailed;
                            dp.Result = -5;
                            ReportState();
                            return false;
                        }
                        // Every unacknowledged attempt counts, including those changed by the code
                        // 48 handling above.
                        chyba++;
                        if (chyba > 7)
                        {
                            ReportConsole(Resources.GlobalTR.UpgradeFailed);
                            dp.progressS = Resources.GlobalTR.UpgradeFailed;
                            dp.Result = -3;
                            ReportState();
                            return false;
                        }

                        if (BootRspData == null)
                        {
                            // The first two missing replies on a block wait 3.5 s; from the third
                            // one the link is dropped, and after 4 s it is reconnected, with 2 s
                            // more before the next attempt. A failed reconnect is swallowed and
                            // the attempt count continues.
                            if (chyba < 3)
                                Thread.Sleep(3500);
                            else
                            {
                                ReportConsole(Resources.GlobalTR.Disconnected);
                                devM.Disconnect(false);
                                try
                                {
                                    Thread.Sleep(4000);
                                    devM.Connect(false, false);
                                    ReportConsole(Resources.GlobalTR.Connected);
                                    Thread.Sleep(2000);
                                }
                                catch { }

                            }
                        }

                    }

                    // Normal step is one block; after error 1 it is two, past the block that was
                    // sent in place of this one.
                    cur += 1024;
                    if (error == 1)
                        cur += 1024;
                }

                Thread.Sleep(1000);
                ReportConsole("", Resources.GlobalTR.UpgradeEndSequence);
                dp.progress = 100;
                dp.progressS = "Upgrade End Sequence";
                ReportState();

                // An empty request follows the last block; only the bootloader state read after it
                // decides the outcome.
                BootRspData = devM.GetData<SmpBootloaderData>(new byte[] { });
                bl = GetOdpoved();
                if (bl != null)
                {
                    // These two states end the run as successful after a fixed 35 s wait, without
                    // the restart and version check below.
                    if ((bl.state == (int)SmpBootloaderVersion.State.BL2_WAIT_ALL_SLAVES) || (bl.state == (int)SmpBootloaderVersion.State.BL2_CHECK_ALL_SLAVES))
                    {
                        devM.Disconnect(false);
                        dp.progressS = Resources.GlobalTR.CRCOKUpgradingSlavesWait30sec;
                        ReportState();
                        ReportConsole(dp.progressS);
                        Thread.Sleep(35000);
                        devM.Disconnect(false);
                        dp.progressS = "Upgrade Successful";
                        ReportState();
                        ReportConsole(dp.progressS);

                        dp.Result = 0;
                        return true;
                    }
                }
                // Any other state than STATB_SUCCESSFUL_LINK_WAIT, or no answer, is reported as a
                // failed CRC check, -6.
                if ((bl == null) || (bl.state != (int)SmpBootloaderVersion.State.STATB_SUCCESSFUL_LINK_WAIT))
                {
                    devM.Disconnect(false);
                    ReportConsole(Resources.GlobalTR.CRCCheckFailed + ". " + Resources.GlobalTR.UnreliableNANDFlash + ".");
                    dp.progressS = Resources.GlobalTR.CRCCheckFailed;
                    dp.Result = -6;
                    ReportState();
                    return false;
                }
                ReportConsole(Resources.GlobalTR.UpgradeFWWriteFromNAND);
                dp.progressS = "Upgrade FW Write From NAND";
                ReportState();
                // The device takes this reset only after a good end status; if it refuses, the
                // result is -5.
                if (devM.ResetCmd(SmpDevice.SmpResetCodes.RESET_TO_UPGRADE_NAND_RESET))
                {
                    devM.Disconnect(false);
                    ReportConsole(Resources.GlobalTR.Disconnected, Resources.GlobalTR.RestartingDevice + " 30s");
                    Thread.Sleep(30000);

                }
                else
                {
                    devM.Disconnect(false);
                    ReportConsole(Resources.GlobalTR.UpgradeFailed);
                    dp.progressS = Resources.GlobalTR.UpgradeFailed;
                    dp.Result = -5;
                    ReportState();
                    return false;
                }

                ReportConsole("Checking FW");
                dp.progressS = "Checking FW";
                ReportState();
                SmpIdentify id = null!;
                // Up to 6 identify attempts 5 s apart, each with a fresh connect and disconnect.
                // Polling runs for serial links (none of TCP, UDP or REST) and for TCP; for any
                // other link id stays null and the check below gives -7.
                if ((!devM.deviceUrl.isTCP)&& (!devM.deviceUrl.isUDP) &&(!devM.deviceUrl.isREST))
                    for (int i = 0; i < 6; i++)
                    {
                        Thread.Sleep(5000);
                        devM.Connect(false, false);
                        id = devM.GetData<SmpIdentify>()!;
                        devM.Disconnect(false);
                        if (id != null)
                            break;
                    }
                if (devM.deviceUrl.isTCP)
                    for (int i = 0; i < 6; i++)
                    {
                        Thread.Sleep(5000);
                        devM.Connect(false, false);
                        id = devM.GetData<SmpIdentify>()!;
                        devM.Disconnect(false);
                        if (id != null)
                            break;
                    }

                if (id == null)
                {
                    devM.Disconnect(false);
                    ReportConsole(Resources.GlobalTR.PostUpgradeCheckFailed);
                    dp.Result = -7;
                    return false;
                }

                // The software version is compared only when the header carried a nonzero SVN;
                // version 0 files and name-derived versions pass on any answer.
                bool uspesny = true;
                if (FileVersion >= 1)
                    if (SVN != 0)
                        if (id.SoftwareVersion != SVN)
                            uspesny = false;

                if (uspesny)
                {
                    devM.Disconnect(false);
                    if (devM.deviceUrl.isTCP)
                    {
                        string[] ss = new string[5];
                        ss[0] = Resources.GlobalTR.UpgradeSuccessful;
                        ss[1] = Resources.GlobalTR.Device + ":\t\t\t" + id.ToString();
                        ss[2] = Resources.GlobalTR.Connection + ":\t\t" + devM.deviceUrl.IP + ":" + devM.deviceUrl.Tcp_Port;
                        ss[3] = Resources.GlobalTR.FirmwareVersion + ":\tX.X.X." + id.SoftwareVersion;
                        // The bootloader version is shown as tens and units: 23 becomes "2.3".
                        ss[4] = Resources.GlobalTR.BootloaderVersion + ":\t" + (id.BootloaderVersion / 10) + "." + (id.BootloaderVersion % 10);

                        ReportConsole(ss);
                    }
                    else
                    {
                        string[] ss = new string[5];
                        ss[0] = Resources.GlobalTR.UpgradeSuccessful;
                        ss[1] = Resources.GlobalTR.Device + ":\t\t\t" + id.ToString();
                        ss[2] = Resources.GlobalTR.Connection + ":\t\t" + devM.deviceUrl.ComName;
                        ss[3] = Resources.GlobalTR.FirmwareVersion + ":\tX.X.X." + id.SoftwareVersion;
                        ss[4] = Resources.GlobalTR.BootloaderVersion + ":\t" + (id.BootloaderVersion / 10) + "." + (id.BootloaderVersion % 10);

                        ReportConsole(ss);
                    }

                    dp.Result = 0;
                    dp.progressS = "Upgrade Successful";
                    ReportState();
                    ReportConsole(dp.progressS);
                    return true;
                }

                devM.Disconnect(false);
                ReportConsole(Resources.GlobalTR.UpgradeFailed, Resources.GlobalTR.Reason + ": " + Resources.GlobalTR.FirmwareVersionNotMatchWithFile);
                dp.Result = -8;
                dp.progressS = "Upgrade Failed";
                ReportState();
                return false;
            }
            catch (Exception e)
            {
                // If reporting the failure also throws, that error is logged and the final report
                // below is tried instead.
                log.Error(e);
                try
                {
                    devM.Disconnect(false);
                    ReportConsole(Resources.GlobalTR.UpgradeFailed);
                    dp.Result = -5;
                    dp.progressS = "Upgrade Failed";
                    ReportState();
                    return false;
                }
                catch (Exception ee)
                {
                    log.Error(ee);
                }

            }

            ReportConsole(Resources.GlobalTR.UpgradeFailed);
            dp.progressS = Resources.GlobalTR.UpgradeFailed;
            dp.Result = -5;
            ReportState();
            return false;
        }

        /// <summary>
        /// Direct flash upgrade through the regular bootloader: reset, serial speed alignment,
        /// header, a separate block at 1024, the main block loop from 2048, end polling, then the
        /// same identify and version check as UpgradeNAND. Nothing is returned; the outcome is only
        /// in dp.Result.
        /// </summary>
        void UpgradeFLASH()
        {
            SmpBootloaderData? BootRspData;
            int cur = 0;
            byte[] BootData = new byte[1028];

            int chyba = 0;

            dp.progress = 0;
            dp.progressS = "Upgrade Started";
            ReportState();
            dp.progressS = "Reset To Upgrade Bootloader";
            ReportState();
            ReportConsole(dp.progressS);

            // The 6 s pause follows only an accepted reset; error value 8 is still checked either
            // way.
            if (devM.ResetCmd(SmpDevice.SmpResetCodes.RESET_TO_UPGRADE))
                Thread.Sleep(6000);
            if (devM.devOp.Err == 8)
            {
                devM.Disconnect(false);
                ReportConsole(Resources.GlobalTR.UserHasNotSufficientPermission);
                dp.progressS = Resources.GlobalTR.UserHasNotSufficientPermission;
                dp.Result = -10;
                ReportState();
                return;
            }
            Thread.Sleep(500);
            // Remembers the link speed once, when none has been stored yet.
            if (devM.OriginalCOMspeed == 0 && devM.deviceUrl.BoundRate != 0)
                devM.OriginalCOMspeed = devM.deviceUrl.BoundRate;

            if (devM.OriginalCOMspeed != 0)
            {
                int cs = devM.FindCOMspeed(true);
                // Runs unless the detected speed equals both the current and the stored speed. The
                // link switches to the detected speed, tells the bootloader to use the stored one,
                // then detects again and switches to the result.
                if (cs != devM.deviceUrl.BoundRate || cs != devM.OriginalCOMspeed)
                {
                    devM.ChangeCOMspeed(cs, false, true);
                    devM.SetData(new SmpBootloaderChangeSpeed((uint)devM.OriginalCOMspeed));
                    devM.ChangeCOMspeed(devM.FindCOMspeed(false), false, true);
                    ReportConsole(string.Format("Changed COM boudrate: {0}", devM.deviceUrl.BoundRate));
                }

            }


            // The bootloader must answer a status request at all; its state is not examined on
            // this path.
            if (GetOdpoved() == null)
            {
                devM.Disconnect(false);
                ReportConsole(Resources.GlobalTR.UpgradeFailed);
                dp.progressS = Resources.GlobalTR.UpgradeFailed;
                dp.Result = -3;
                ReportState();
                return;
            }

            dp.progressS = Resources.GlobalTR.SendHeader;
            ReportState();
            ReportConsole(dp.progressS);
            PripravBootData(0, ref FileData, ref BootData);
            BootRspData = GetBootloaderData(ref BootData);

            if ((BootRspData == null))
            {
                devM.Disconnect(false);

                ReportConsole(Resources.GlobalTR.CommunicationError, Resources.GlobalTR.UpgradeFailed);
                dp.progressS = Resources.GlobalTR.UpgradeFailed;
                dp.Result = -3;
                ReportState();
                return;
            }

            // Error code 5 on the header reply is reported as incompatible firmware, -4; any other
            // error as a communication failure, -3.
            if (BootRspData.Chyba)
            {
                if (BootRspData.KodChyby == 5)
                {
                    devM.Disconnect(false);
                    ReportConsole(Resources.GlobalTR.FirmwareIsIncompatible);
                    dp.progressS = Resources.GlobalTR.FirmwareIsIncompatible;
                    dp.Result = -4;
                    ReportState();
                    return;
                }
                devM.Disconnect(false);
                ReportConsole(Resources.GlobalTR.CommunicationError, Resources.GlobalTR.UpgradeFailed);
                dp.Result = -3;
                ReportState();
                return;
            }
            dp.progressS = "Erase memory";
            ReportState();
            ReportConsole(dp.progressS);
            // The block at offset 1024 (block 0) is sent on its own under the "Erase memory"
            // status, with up to five tries 10 s apart. Only a missing reply fails here; the
            // reply's error flag is not checked.
            PripravBootData(1024, ref FileData, ref BootData);

            for (int i = 0; i < 5; i++)
            {
                BootRspData = devM.GetData<SmpBootloaderData>(BootData);
                if (BootRspData != null)
                    break;
                Thread.Sleep(10000);

            }
            if ((BootRspData == null))
            {
                devM.Disconnect(false);
                ReportConsole(Resources.GlobalTR.CommunicationError, Resources.GlobalTR.UpgradeFailed);
                dp.progressS = Resources.GlobalTR.UpgradeFailed;
                dp.Result = -3;
                ReportState();
                return;
            }

            int error;
            dp.progressS = Resources.GlobalTR.SendingFirmware;
            ReportState();
            ReportConsole(dp.progressS);
            // Block 0 is already done, so the loop starts at block 1; it follows the same retry,
            // code 48 and reconnect rules as in UpgradeNAND.
            cur = 2048;

            while (cur < FileDelka)
            {
                error = 0;
                chyba = 0;
                PripravBootData(cur, ref FileData, ref BootData);
                for (; ; )
                {
                    AppendConsole((cur / 1024) + ",");
                    ReportProgress((int)((float)cur / FileDelka * 100f));

                    try
                    {
                        BootRspData = GetBootloaderData(ref BootData);
                    }
                    catch
                    {
                        BootRspData = null;
                    }
                    if ((BootRspData != null) && (!BootRspData.Chyba))
                        break;

                    if ((BootRspData != null) && BootRspData.Chyba && (BootRspData.KodChyby == 48) && (error == 0))
                    {
                        if ((BootRspData.KodChyby2 != 0) && (BootRspData.KodChyby2 < 2048))
                        {
                            error = 2;
                            cur = (BootRspData.KodChyby2 + 1) * 1024;
                            PripravBootData(cur, ref FileData, ref BootData);
                            ReportConsole(Resources.GlobalTR.WrongSegment + ": " + (BootRspData.KodChyby2 + 1));
                        }
                        else
                        {
                            error = 1;
                            PripravBootData(cur + 1024, ref FileData, ref BootData);
                            ReportConsole(Resources.GlobalTR.WrongSegment + ": " + ((cur + 1024) / 1024));
                        }
                    }

                    if ((BootRspData != null) && BootRspData.Chyba && (BootRspData.KodChyby == 10))
                    {
                        ReportConsole(Resources.GlobalTR.UpgradeFailed + " (" + Resources.GlobalTR.UpgradeFunctionExited + " - 10)");
                        dp.progressS = Resources.GlobalTR.UpgradeFailed;
                        dp.Result = -5;
                        ReportState();
                        return;
                    }
                    chyba++;
                    if (chyba > 7)
                    {
                        ReportConsole(Resources.GlobalTR.UpgradeFailed);
                        dp.progressS = Resources.GlobalTR.UpgradeFailed;
                        dp.Result = -3;
                        ReportState();
                        return;
                    }

                    if (BootRspData == null)
                    {
                        if (chyba < 3)
                            Thread.Sleep(3500);
                        else
                        {
                            ReportConsole(Resources.GlobalTR.Disconnected);
                            devM.Disconnect(false);

                            try
                            {
                                Thread.Sleep(4000);
                                devM.Connect(false, false);
                                ReportConsole(Resources.GlobalTR.Connected);
                                Thread.Sleep(2000);
                            }
                            catch { }


                        }
                    }
                }

                cur += 1024;
                if (error == 1)
                    cur += 1024;

            }



            // End sequence: up to three empty requests 1 s apart until one answers; while the
            // reply carries error code 32, up to two more polls follow after 2.5 s and 4.5 s. None
            // of these replies decides success; the identify check below does.
            Thread.Sleep(1000);
            ReportConsole("", Resources.GlobalTR.UpgradeEndSequence);
            dp.progress = 100;
            dp.progressS = "Upgrade End Sequence";
            ReportState();

            Thread.Sleep(1000);
            BootRspData = devM.GetData<SmpBootloaderData>(new byte[] { });
            if (BootRspData == null)
            {
                Thread.Sleep(1000);
                BootRspData = devM.GetData<SmpBootloaderData>(new byte[] { });
            }
            if (BootRspData == null)
            {
                Thread.Sleep(1000);
                BootRspData = devM.GetData<SmpBootloaderData>(new byte[] { });
            }

            if ((BootRspData != null) && (BootRspData.KodChyby == 32))
            {
                Thread.Sleep(2500);
                BootRspData = devM.GetData<SmpBootloaderData>(new byte[] { });
            }
            if ((BootRspData != null) && (BootRspData.KodChyby == 32))
            {
                Thread.Sleep(4500);
                BootRspData = devM.GetData<SmpBootloaderData>(new byte[] { });
            }

            devM.Disconnect(false);

            dp.progressS = "Checking FW";
            ReportState();
            ReportConsole(dp.progressS);
            SmpIdentify id = null!;
            for (int i = 0; i < 6; i++)
            {
                Thread.Sleep(5000);
                // TCP and UDP links reconnect; any other link re-detects the serial speed with
                // FindCOMspeed(false) and switches to it before the identify request.
                if ((devM.deviceUrl.isTCP)||(devM.deviceUrl.isUDP))
                {
                    devM.Connect(false, false);
                }
                else
                {
                    devM.ChangeCOMspeed(devM.FindCOMspeed(false), false, true);
                }
                id = devM.GetData<SmpIdentify>()!;
                devM.Disconnect(false);
                if (id != null)
                    break;
            }
                

            if (id == null)
            {
                devM.Disconnect(false);
                ReportConsole(Resources.GlobalTR.PostUpgradeCheckFailed);
                dp.Result = -7;
                return;
            }
            // Same rule as UpgradeNAND: only a nonzero header SVN must equal the device's software
            // version.
            bool uspesny = true;
            if (FileVersion >= 1)
                if (SVN != 0)
                    if (id.SoftwareVersion != SVN)
                        uspesny = false;

            if (uspesny)
            {
                devM.Disconnect(false);
                if (devM.deviceUrl.isTCP)
                {
                    string[] ss = new string[5];
                    ss[0] = Resources.GlobalTR.UpgradeSuccessful;
                    ss[1] = Resources.GlobalTR.Device + ":\t\t\t" + id.ToString();
                    ss[2] = Resources.GlobalTR.Connection + ":\t\t" + devM.deviceUrl.IP + ":" + devM.deviceUrl.Tcp_Port;
                    ss[3] = Resources.GlobalTR.FirmwareVersion + ":\tX.X.X." + id.SoftwareVersion;
                    ss[4] = Resources.GlobalTR.BootloaderVersion + ":\t" + (id.BootloaderVersion / 10) + "." + (id.BootloaderVersion % 10);

                    ReportConsole(ss);
                }
                else
                {
                    string[] ss = new string[5];
                    ss[0] = Resources.GlobalTR.UpgradeSuccessful;
                    ss[1] = Resources.GlobalTR.Device + ":\t\t\t" + id.ToString();
                    ss[2] = Resources.GlobalTR.Connection + ":\t\t" + devM.deviceUrl.ComName;
                    ss[3] = Resources.GlobalTR.FirmwareVersion + ":\tX.X.X." + id.SoftwareVersion;
                    ss[4] = Resources.GlobalTR.BootloaderVersion + ":\t" + (id.BootloaderVersion / 10) + "." + (id.BootloaderVersion % 10);

                    ReportConsole(ss);

                }
                dp.Result = 0;
                dp.progressS = "Upgrade Successful";
                ReportState();
                return;
            }

            devM.Disconnect(false);
            ReportConsole(Resources.GlobalTR.UpgradeFailed, Resources.GlobalTR.Reason + ": " + Resources.GlobalTR.FirmwareVersionNotMatchWithFile);
            dp.Result = -8;
            dp.progressS = "Upgrade Failed";
            ReportState();
        }
        /// <summary>
        /// Runs the whole upgrade on the calling thread, which can block for minutes because of the
        /// fixed sleeps; results arrive only through UpgradeEvent and dp.
        /// </summary>
        public void Upgrade(DeviceManager devM, string file, bool useNand, bool force)
        {
            this.devM = devM;
            this.file = file;
            this.useNand = useNand;
            this.force = force;

            // Must run before CheckFile, because OpenFile reads the entry that CheckCabFile chose.
            if (!CheckCabFile())
                return;

            if (!CheckFile())
                return;


            // A device that does not answer the bootloader status request stops the upgrade here
            // without any report.
            SmpBootloaderVersion? f = GetOdpoved();
            if (f == null)
                return;

            // The NAND path needs both low bits of info set: info 7 gives 7 & 3 = 3 and keeps
            // NAND, info 5 gives 1 and falls back to the flash path. This changes only the
            // parameter, which is what decides the branch below.
            if ((f.info & 3) != 3)
                useNand = false;

            if (useNand)
                UpgradeNAND();
            else
                UpgradeFLASH();
        }
    }
}
