
/*
 * DeviceLogger connects to the device database on a background thread started by its constructor
 * and records reachability in lastOnline. Public calls use Init to restart that thread when
 * offline and WaitOnline to give it a short time to succeed. GetMAC hands out MAC addresses from a
 * block kept in the registry under "Calibrator". It refills the block from the database in units
 * of Range, prefetches the next block when nextRange or fewer remain, and goes on issuing from the
 * local block while offline. ImportBIOZIP reads a calibration archive, registers the device and
 * its MAC, then replays bio.txt lines or, when there is no bio.txt, every entry as a file.
 */
using ENVIS.Model;

using ICSharpCode.SharpZipLib.Zip;

using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;

namespace ENVIS.Business
{

    public partial class ServiceBll
    {
        public partial class DeviceLogger
        {
            /// <summary>
            /// Range is the size of each MAC block requested. nextRange is both the prefetch
            /// threshold in GetMAC and the iteration count of WaitOnline.
            /// </summary>
            const int Range = 100;
            const int nextRange = 50;

            private string Server;
            private string DB;
            private string SqlUser;
            private string SqlPsw;
            private string EnvUser;
            /// <summary>
            /// Set by the connection thread and cleared by GetMAC on database errors; false sends
            /// GetMAC down the offline path.
            /// </summary>
            public bool lastOnline = false;

            /// <summary>
            /// Only the hash from HashPsw is kept, not the plain password.
            /// </summary>
            private byte[] EnvPsw;
            private System.Guid user;
            private DevExpress.Xpo.Session session = null;
            private UniDataStoreDB dataStore = null;
            private Thread thConnectDB;

            /// <summary>
            /// SN is the first 32-bit field, propsType is split into its high and low 16 bits,
            /// deviceType gives four bytes high to low, and the last four bytes are zero. Example:
            /// propsType 0x00010002, deviceType 0x0A0B0C0D, SN 5 gives
            /// 00000005-0001-0002-0a0b-0c0d00000000.
            /// </summary>
            public static Guid GetGUID(int propsType, int deviceType, int SN)
            {
                return new Guid(
                    SN,
                    (short)(propsType >> 16),
                    (short)(propsType & 0xffff),
                    (byte)(deviceType >> 24),
                    (byte)((deviceType >> 16) & 0xff),
                    (byte)((deviceType >> 8) & 0xff),
                    (byte)(deviceType & 0xff),
                    0, 0, 0, 0);
            }
            public DeviceLogger(string server, string dB, string sqlUser, string sqlPsw, string envUser, string envPsw)
            {

                Server = server;
                this.DB = dB;
                this.SqlUser = sqlUser;
                this.SqlPsw = sqlPsw;
                this.EnvUser = envUser;
                EnvPsw = ENVIS.Model.UniDataStore.HashPsw(envUser, envPsw);

                // The constructor returns at once; the first connection attempt runs on this
                // thread.
                thConnectDB = new Thread(thConnectDB_DoWork);
                thConnectDB.Start();
            }

            /// <summary>
            /// Before a login, runs the full InitDS. After a login, a trivial SELECT
            /// SYSUTCDATETIME() only checks that the existing session still answers.
            /// </summary>
            void thConnectDB_DoWork()
            {
                try
                {
                    if (user == Guid.Empty) lastOnline = InitDS();
                    else
                        lastOnline = session.ExecuteScalar("SELECT SYSUTCDATETIME()") is DateTime;

                }
                catch (Exception e)
                {
                    QUADETOR.LogFnc.LogDebug(e);
                    lastOnline = false;
                }
            }

            /// <summary>
            /// Each step reuses what already exists, so a retry after a partial failure resumes
            /// where it stopped. Returns true only once a user is logged in.
            /// </summary>
            private bool InitDS()
            {
                try
                {
                    if (session == null)
                    {
                        DownloadManager.EDownloadResul res = DownloadManager.EDownloadResul.NotStarted;
                        session = serviceBll.CreateSession(Server, DB, SqlUser, SqlPsw, ref res, false, -1);
                    }
                    if (session != null)
                        if (dataStore == null) dataStore = new UniDataStoreDB(session);

                    if (dataStore != null)
                        if (user == Guid.Empty)
                            user = dataStore.Login(EnvUser, EnvPsw, session);

                    return user != Guid.Empty;
                }
                catch (Exception e)
                {
                    QUADETOR.LogFnc.LogDebug(e);
                    return false;
                }
            }

            /// <summary>
            /// When online but not logged in, logs in synchronously. When offline, starts a new
            /// connection thread unless one is still running, and does not wait for it.
            /// </summary>
            void Init()
            {
                if (lastOnline)
                {
                    if (user == Guid.Empty)
                    {
                        lastOnline = InitDS();
                    }
                }
                else
                {
                    if (!thConnectDB.IsAlive)
                    {
                        thConnectDB = new Thread(thConnectDB_DoWork);
                        thConnectDB.Start();
                    }
                }
            }

            /// <summary>
            /// Waits up to nextRange times 15 ms for the background connection and returns whether
            /// it is online; returns at once when it already is.
            /// </summary>
            bool WaitOnline()
            {
                // With nextRange 50, this waits at most about 750 ms.
                for (int i = 0; i < nextRange && !lastOnline; i++)
                    Thread.Sleep(15);
                return lastOnline;
            }

            /// <summary>
            /// Registry state: MACActFrom is the next candidate address and MACActTo the end of the
            /// current block; MACNextFrom/To hold a prefetched block. -1 means absent. The loop
            /// repeats only when the database reports the block full.
            /// </summary>
            public long GetMAC(Guid device)
            {
                Init();
                while (true)
                {

                    long cur = RegENVIS.ReadS("Calibrator", "MACActFrom", -1);
                    long to = RegENVIS.ReadS("Calibrator", "MACActTo", -1);
                    long nextFrom = RegENVIS.ReadS("Calibrator", "MACNextFrom", -1);
                    long nextTo = RegENVIS.ReadS("Calibrator", "MACNextTo", -1);
                    // When the current block is used up, the prefetched block is promoted: cur
                    // 1001, to 1000, next 2000..2099 becomes cur 2000, to 2099. Without a
                    // prefetched block, both become -1 and a fresh block is fetched below.
                    if (cur > to)
                    {
                        cur = nextFrom;
                        to = nextTo;
                        RegENVIS.writeLongS("Calibrator", "MACActFrom", cur);
                        RegENVIS.writeLongS("Calibrator", "MACActTo", to);
                        RegENVIS.RemoveValueS("Calibrator", "MACNextFrom");
                        RegENVIS.RemoveValueS("Calibrator", "MACNextTo");
                        nextFrom = -1;
                    }
                    // Without any block, a connection is required. The method throws if it is
                    // still offline after WaitOnline.
                    if (cur == -1)
                    {
                        if (!WaitOnline())
                            throw new Exception("Nepodarilo se pripojit a nemam rozsah adres");

                        try
                        {
                            dataStore.BeginTransaction(session);
                            var r = dataStore.GetNewMacRange(user, Range, session);
                            cur = r.from;
                            RegENVIS.writeLongS("Calibrator", "MACActFrom", cur);
                            to = r.to;
                            RegENVIS.writeLongS("Calibrator", "MACActTo", to);
                            dataStore.CommitTransaction(session);
                        }
                        catch
                        {
                            lastOnline = false;
                            dataStore.RollBackTransaction(session);
                            throw;
                        }
                    }

                    // Online, the database picks the address for the device within cur..to and
                    // reports how it chose it.
                    bool online = lastOnline;
                    if (online)
                    {
                        UniDataStoreDB.MacState mac = UniDataStoreDB.MacState.Existing;
                        long res = 0;
                        try
                        {
                            dataStore.BeginTransaction(session);
                            res = dataStore.GetMAC(device, cur, to, out mac, session);
                            dataStore.CommitTransaction(session);
                        }
                        catch (Exception e)
                        {
                            log.Error(e);
                            lastOnline = false;
                            online = false;
                            dataStore.RollBackTransaction(session);
                        }

                        if (online)
                            switch (mac)
                            {
                                // Marks the block exhausted by setting from to to+1, then loops,
                                // which promotes the prefetched block or fetches a new one.
                                case UniDataStoreDB.MacState.RangeIsFULL:
                                    RegENVIS.writeLongS("Calibrator", "MACActFrom", to + 1);
                                    continue;
                                case UniDataStoreDB.MacState.DeviceNotExist:
                                    throw new Exception("Zarizeni neexistuje v DB");
                                case UniDataStoreDB.MacState.Existing: return res;
                                // The device gets back an address already tied to it. The reason
                                // goes to the device log, and the block position is unchanged. A
                                // failure to write the log only marks the connection offline.
                                case UniDataStoreDB.MacState.FromSameCPUID:
                                    try
                                    {
                                        dataStore.SaveDeviceLog(device, user, "MAC set from same CPUID: " + res, 0, 0, session);
                                    }
                                    catch (Exception e)
                                    {
                                        log.Error(e);
                                        lastOnline = false;
                                    }
                                    return res;

                                case UniDataStoreDB.MacState.FromSameDevType:
                                    try
                                    {
                                        dataStore.SaveDeviceLog(device, user, "MAC set from same devType,PropsType,SN: " + res, 0, 0, session);
                                    }
                                    catch (Exception e)
                                    {
                                        log.Error(e);
                                        lastOnline = false;
                                    }
                                    return res;

                                // A new address was issued, so cur moves past it. Example: res
                                // 1950, to 1999 gives cur 1951, leaving 48, which is 50 or fewer,
                                // so another block is prefetched if none is pending. A failed
                                // prefetch does not affect the returned address.
                                case UniDataStoreDB.MacState.New:
                                    cur = res + 1;
                                    RegENVIS.writeLongS("Calibrator", "MACActFrom", cur);
                                    if (nextFrom == -1 && to - cur <= nextRange)
                                    {
                                        try
                                        {
                                            dataStore.BeginTransaction(session);
                                            var r = dataStore.GetNewMacRange(user, Range, session);
                                            RegENVIS.writeLongS("Calibrator", "MACNextFrom", r.from);
                                            RegENVIS.writeLongS("Calibrator", "MACNextTo", r.to);
                                            dataStore.CommitTransaction(session);

                                        }
                                        catch (Exception e)
                                        {
                                            log.Error(e);
                                            lastOnline = false;
                                            dataStore.RollBackTransaction(session);
                                        }
                                    }
                                    return res;
                            }

                    }
                    // Offline, or the database call failed: hands out cur from the local block and
                    // advances it, with no database call.
                    if (!online)
                    {
                        RegENVIS.writeLongS("Calibrator", "MACActFrom", cur + 1);
                        return cur;
                    }
                    // Reached only when online and the returned state matches no case above.
                    return -1;


                }



            }

            /// <summary>
            /// Prefix of the lines CalibrationLog writes when it adds a file; used here to name
            /// file entries in the imported log.
            /// </summary>
            const string addFil = "Add File: ";
            /// <summary>
            /// Requires exactly one .UniversalConstants entry, otherwise IndexOutOfRangeException.
            /// mac stays long.MaxValue when the constants carry no S_F4 data. The device Guid comes
            /// from the .stitek entry through FindGUID, and otherwise from GetGUID.
            /// </summary>
            public ImportBIOResults ImportBIOZIP(string fileName)
            {
                using FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read);
                using ZipArchive archive = new ZipArchive(fs);

                List<ZipArchiveEntry> constEntry = archive.Entries.Where(a => a.Name.EndsWith(".UniversalConstants")).ToList();

                if (constEntry.Count != 1)
                    throw new IndexOutOfRangeException("UniversalConstants.Count!=1");
                UniversalConstants c;
                using (var m = constEntry[0].Open())
                {
                    c = UniversalConstants.Deserialize(m);
                }
                long mac = long.MaxValue;
                if (c.special is UniversalConstants.TCalibSpecial S)
                    if (S.d is UniversalConstants.TCalibSpecial.S_F4 f4)
                    {
                        mac = (long)f4.MAC;
                    }

                QUADETOR.Structures.SMP.SmpIdentify i = c.ident;
                int devNo = (int)i.DeviceNo;
                int devType = i.Identifycation.deviceType;
                int propsType = (int)i.Identifycation.propsType;
                
                Guid devGUID = FindGUID(archive.Entries.FirstOrDefault(a => a.Name.EndsWith(".stitek")));
                if (devGUID == Guid.Empty)
                    devGUID = GetGUID(propsType, devType, devNo);

                Init();
                // The result of WaitOnline is not checked; only a null dataStore aborts here. If
                // the store exists but is unreachable, the transaction below fails and the
                // exception is passed on.
                WaitOnline();
                if (dataStore == null)
                    throw new Exception("Nepodarilo se pripojit k DB");

                // byl to nastavovacci subjekt. Tak nejprve priradim MAC do DB.:
                try
                {
                    dataStore.BeginTransaction(session);

                    // Only MACs inside this fixed range are recorded in the user's range; the
                    // default long.MaxValue never is.
                    if (mac >= 0x582136000000 && mac <= 0x582136FFFFFF)
                        dataStore.AddMacToRange(user, mac, session);

                    dataStore.SaveDevice(devGUID, Guid.Empty, propsType, devType, devNo,
                        i.toByteArray().bytes, i.IdentifyString, i.IdentifyStringL, DateTime.MinValue, 0, session, mac);
                    dataStore.CommitTransaction(session);
                }
                catch
                {
                    dataStore.RollBackTransaction(session);
                    throw;
                }

                int OkLines = 0;
                int OkFiles = 0;
                int UnkLines = 0;
                int UnkFiles = 0;
                // Without bio.txt, every entry, the constants file included, is imported as a file
                // line stamped with its zip time in UTC, and the result is flagged true.
                ZipArchiveEntry bioFile = archive.Entries.FirstOrDefault(a => a.Name == "bio.txt");
                if (bioFile == null)
                {
                    foreach (var f in archive.Entries)
                    {
                        AddFileLine(f, devGUID, f.LastWriteTime.UtcDateTime, f.Name, addFil + f.Name, ref OkLines, ref OkFiles, ref UnkLines, ref UnkFiles);
                    }
                    return new ImportBIOResults(OkLines, UnkLines, OkFiles, UnkFiles, true);
                }

                using Stream st = bioFile.Open();
                using StreamReader reader = new StreamReader(st);
                // Otherwise each AddLine call reads from the shared reader, may look up files in
                // the archive, and updates the four counters by reference.
                while (!reader.EndOfStream)
                {
                    AddLine(archive, devGUID, reader, ref OkLines, ref OkFiles, ref UnkLines, ref UnkFiles);
                }
                return new ImportBIOResults(OkLines, UnkLines, OkFiles, UnkFiles, false);
            }
        }
    }
}
