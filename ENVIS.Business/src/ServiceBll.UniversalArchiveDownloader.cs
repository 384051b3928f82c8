/*
 * Moves measurement data between devices, raw dumps and archive stores. Combine merges several
 * archive store files into one, copying each measurement record, its configurations and the rows
 * of archives 0 to 19. SaveConfigs turns one set of device configurations into a record with
 * status, configuration and actual data in a file or database store. SaveKMBRAWFile writes a
 * device's configurations as raw .ba files. SaveKMBRAW rebuilds a device manager from such files
 * plus numbered archive folders and stores the records into an archive file through a
 * DownloadManager and StoreClass. isComOpen reopens a closed channel, and GetArchiveByParts
 * downloads one archive record in chunks while holding a lock on the channel.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

using ENVIS.Model;

using ICSharpCode.SharpZipLib.Zip;

using DownloadManager = QUADETOR.Lib.DownloadManager;
using DevExpress.Xpo;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        public partial class UniversalArchiveDownloader
        {
            /// <summary>
            /// Instance field; the static SaveKMBRAW uses its own local StoreClass instead.
            /// </summary>
            public StoreClass store = null;

            /// <summary>
            /// Merges the SourceCea store files into DestCea in order. stop is polled between
            /// files, records, archives and rows; once it is set, the destination is closed rather
            /// than finished. ps, when given, counts one operation per source file.
            /// </summary>
            public static void Combine(string DestCea, List<string> SourceCea, ref bool stop, DownloadProgressSummary ps)
            {
                Session s = Session.DefaultSession;

                UniDataStoreFile dest = new UniDataStoreFile(DestCea);

                if (ps != null)
                    ps.OperationCount = (uint)SourceCea.Count;

                for (int f = 0; f < SourceCea.Count; f++)
                {
                    if (stop) break;

                    UniDataStoreFile src = new UniDataStoreFile(SourceCea[f]);

                    SmpMeasNameDB[] recsS = src.OList.GetRecord();
                    // recsD holds, at the same index, the destination copy of each source record,
                    // so configurations and rows can be attached to it.
                    SmpMeasNameDB[] recsD = new SmpMeasNameDB[recsS.Length];

                    for (int i = 0; i < recsS.Length; i++)
                    {
                        if (stop) break;

                        // The clone is saved into the destination, and the returned record, not
                        // the clone, owns everything copied below.
                        recsD[i] = dest.SaveRecord(recsS[i].Clone(s, true));

                        //----- config
                        UniConfig[] Cons = src.GetConfs(recsS[i], null, s).ToArray();
                        foreach (UniConfig Con1 in Cons)
                        {
                            // Each configuration is rebuilt against the destination record with
                            // the same time, description and data.
                            UniConfig Con2 = new UniConfig(recsD[i], Con1.key.Time, Con1.Description.Data, Con1.Data.Data, s);
                            dest.SaveConf(Con2);
                        }

                        //----- data
                        for (byte archNumber = 0; archNumber < 20; archNumber++)
                        {
                            if (stop) break;

                            using (UniRowCollection rows = new UniRowCollection(src, recsS[i], new ArchDescriptionDB(archNumber, recsS[i].identifyDB), null, s))
                            {
                                if (rows == null || rows.Count == 0)
                                    continue;

                                UniAppender uniApp = null;
                                UniArchiveDefinition uad = null;
                                UniArchiveDefinition uadSrc = null;
                                uint period = 0;

                                foreach (UniArchiveBase row in rows)
                                {
                                    if (stop) break;

                                    // A new destination archive definition and appender are
                                    // started whenever the row's definition object or period
                                    // differs from the previous row's, and the old appender is
                                    // finished first. For example, rows with definitions A, A, B
                                    // and one period give two appenders, the first holding two
                                    // rows.
                                    if (uadSrc != row.uad || period != row.Period)
                                    {
                                        uadSrc = row.uad;
                                        period = row.Period;

                                        if (uniApp != null)
                                        {
                                            uniApp.Finish(true);
                                        }

                                        uad = dest.SaveArchiveDef(new UniArchiveDefinition(row.uad.tbd, s));
                                        uniApp = new UniAppender(recsD[i], uad, archNumber, row.Period, dest, s);
                                    }

                                    bool ok;
                                    uniApp.AddRow(row.toByteArray(), out ok);
                                }

                                // The last appender of this archive is finished here, since the
                                // loop finishes one only when the next definition starts.
                                if (uniApp != null)
                                {
                                    uniApp.Finish(true);
                                }
                            }
                        }
                    }

                    // The source is closed even after a stop, before the outer loop sees the flag.
                    src.Close();

                    if (ps != null)
                        ps.OperationsCompleted++;
                }

                if (stop)
                    dest.Close();
                else
                    dest.Finish();
            }

            /// <summary>
            /// Saves one snapshot of device configurations to a file or a database, depending on
            /// p.ToDB. Without a Config entry nothing is saved. Errors are logged, p.s is
            /// reset, and nothing is rethrown.
            /// </summary>
            public static void SaveConfigs(QUADETOR.Lib.MQTTparams p, List<QUADETOR.Lib.UniversalPacketManager.Config> lc, string f)
            {
                try
                {
                    // One local timestamp is shared by the status and the actual data saved below.
                    DateTime InsertedT = DateTime.Now;

                    //----- find
                    UniversalConfigs uni = null;
                    UniversalConfigs uniIdconfigs = null;
                    UniversalConfigs uniAct = null;
                    // When several entries have the same type, the last one wins.
                    for (int i = 0; i < lc.Count; i++)
                    {
                        if (lc[i].typ == QUADETOR.Lib.UniversalPacketManager.EConfig.Status)
                            uni = lc[i].uni;
                        if (lc[i].typ == QUADETOR.Lib.UniversalPacketManager.EConfig.Config)
                            uniIdconfigs = lc[i].uni;
                        if (lc[i].typ == QUADETOR.Lib.UniversalPacketManager.EConfig.ActData)
                            uniAct = lc[i].uni;
                    }

                    //----- process
                    if (uniIdconfigs == null)
                        return;

                    SmpNotebook sNotebook = new SmpNotebook();
                    // The notebook is taken from the Archive group only when it is exactly 64
                    // bytes; otherwise a default SmpNotebook is used.
                    var bb = uniIdconfigs.GetValue<byte[]>(uniIdconfigs.GetConfIC("Archive"), "Notebook", null);
                    if (bb != null && bb.Length == 64)
                        sNotebook = new SmpNotebook(new ByteArray(bb));

                    int ic = uniIdconfigs.GetConfIC("Identify");
                    // Packs the Identify group into the 26-byte identify layout: twelve big-endian
                    // 16-bit fields and two 8-bit fields, with 0 for any missing value. SaveKMBRAW
                    // builds the same layout.
                    ByteArray ba = new ByteArray(26);
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "DeviceNo", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "DeviceType", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "PropsType", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "SoftwareVersion", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "HardwareVersion", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "SoftwareModules", 0));
                    ba.append_u8(uniIdconfigs.GetValue<byte>(ic, "DeviceAddr", 0));
                    ba.append_u8(uniIdconfigs.GetValue<byte>(ic, "BootloaderVersion", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "SubDeviceType1", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "SubDeviceType2", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "SubDeviceType3", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "SubDeviceType4", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "SubDeviceType5", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "SubDeviceType6", 0));
                    SmpIdentify idDevice = new SmpIdentify(ba);
                    UniDataStore ds;
                    SmpMeasNameDB rec;
                    if (!p.ToDB)
                    {
                        // File mode needs only some session, so the default one is used when none
                        // is set.
                        if (p.s == null)
                            p.s = DevExpress.Xpo.Session.DefaultSession;
                        ds = new UniDataStoreFile(f);
                    }
                    else
                    {
                        DownloadManager.EDownloadResul res = DownloadManager.EDownloadResul.Completed_OK;
                        // A session is created only when none is cached on p; an existing one is
                        // reused and res stays Completed_OK.
                        if (p.s == null)
                            p.s = ServiceBll.serviceBll.CreateSession(p.DBserverName, p.DBdatabaseName, p.DBuserId, p.DBpassword, ref res, true);
                        if (res != DownloadManager.EDownloadResul.Completed_OK)
                        {
                            // Clearing p.s makes the next call try to create a session again.
                            p.s = null;
                            return;
                        }
                        ds = new UniDataStoreDB(p.s);
                        ((UniDataStoreDB)ds).saveRecordD = EnvisBusiness.m_retisBll.AddRecordAndParents;
                    }
                    rec = new SmpMeasNameDB(sNotebook, idDevice, p.s);

                    // The store returns the record it keeps, and that record owns everything saved
                    // below.
                    rec = ds.SaveRecord(rec);

                    if (uni != null)
                    {
                        // The record's existing status is cleared and unused status rows are
                        // removed, so only this snapshot remains.
                        ds.ClearStatus(rec);
                        ds.DeleteUnusedStatus(p.s);

                        foreach (var UniConfigInfoData in uni.lInfoData)
                        {
                            // Every info entry is marked with Store = 1 before the description and
                            // data are serialized.
                            UniConfigInfoData.Store = 1;
                        }

                        UniStatus ucd = new UniStatus(rec, InsertedT, uni.GetConfigDescriptionBA().bytes, uni.GetConfigDataBA().bytes, p.s);
                        ds.SaveStatus(ucd);
                    }
                    if (uniIdconfigs != null)
                    {
                        // The configuration is stamped with CfgSetTime, read from group 0 as
                        // milliseconds with a default of 0, not with the insert time.
                        DateTime CfgSetT = QUADETORTime.milisecondsToTime(uniIdconfigs.GetValue<ulong>(0, "CfgSetTime", 0));
                        UniConfig ucg = new UniConfig(rec, CfgSetT, uniIdconfigs.GetConfigDescriptionBA().bytes, uniIdconfigs.GetConfigDataBA().bytes, p.s);
                        ds.SaveConf(ucg);
                    }
                    if (uniAct != null)
                    {
                        // Actual data is written as one DataNumber archive entry at the insert
                        // time.
                        UniTypeConstructor utc = new UniTypeConstructor(rec, ds, p.s, InsertedT, 1, EArchiveType.DataNumber);
                        utc.AddUniActData(uniAct);
                        utc.Finish();
                    }
                    // Reached only on success; an exception skips Finish.
                    ds.Finish();
                }
                catch (Exception ex)
                {
                    // The session is dropped on any error, so a later call does not reuse it.
                    p.s = null;
                    Zapamatuj.LogException(ex);
                }
            }

            /// <summary>
            /// Creates targetPath, recreates every subdirectory and copies every file, overwriting
            /// existing ones. Target paths come from replacing sourcePath in each found path; for
            /// example, C:\raw\3\a.bin with source C:\raw and target D:\t gives D:\t\3\a.bin.
            /// </summary>
            public static void CopyFilesRecursively(string sourcePath, string targetPath)
            {
                Directory.CreateDirectory(targetPath);

                //Now Create all of the directories
                foreach (string dirPath in Directory.GetDirectories(sourcePath, "*", SearchOption.AllDirectories))
                {
                    Directory.CreateDirectory(dirPath.Replace(sourcePath, targetPath));
                }

                //Copy all the files & Replaces any files with the same name
                foreach (string filePath in Directory.GetFiles(sourcePath, "*.*", SearchOption.AllDirectories))
                {
                    File.Copy(filePath, filePath.Replace(sourcePath, targetPath), true);
                }
            }

            /// <summary>
            /// Writes the device's configuration, status, actual-data and archive-definition sets
            /// as .ba files into folder dn, then parses them back from those files; a missing or
            /// unreadable file throws to the caller.
            /// </summary>
            public static void SaveKMBRAWFile(DeviceManager devM, string dn)
            {
                SaveUniConfigRaw(devM.uni, "C");
                SaveUniConfigRaw(devM.uniS, "S");
                SaveUniConfigRaw(devM.uniAct, "Act");
                SaveUniArchiveRaw(devM.uniA, "A");

                LoadConfigRaw("C");
                LoadConfigRaw("S");
                LoadConfigRaw("Act");
                LoadArchiveRaw("A");

                void SaveUniArchiveRaw(UniversalConfigs uni, string partialFileName)
                {
                    ByteArray ba1 = new ByteArray();
                    ByteArray ba2 = new ByteArray();
                    // The archive set is written with the archive-specific serializers and has no
                    // data file.
                    uni.ProcesInfoConfigArchive3(ref ba1);
                    uni.ProcesInfoDataArchive3(ref ba2);

                    File.WriteAllBytes(dn + "\\" + partialFileName + "I.ba", ba1.bytes);
                    File.WriteAllBytes(dn + "\\" + partialFileName + "ID.ba", ba2.bytes);
                }

                void SaveUniConfigRaw(UniversalConfigs uni, string partialFileName)
                {
                    ByteArray ba1 = new ByteArray();
                    ByteArray ba2 = new ByteArray();
                    ByteArray ba3 = new ByteArray();
                    uni.ProcesInfoConfig3(ref ba1);
                    uni.ProcesInfoData3(ref ba2);
                    uni.ProcesData5(ref ba3);

                    File.WriteAllBytes(dn + "\\" + partialFileName + "I.ba", ba1.bytes);
                    File.WriteAllBytes(dn + "\\" + partialFileName + "ID.ba", ba2.bytes);
                    File.WriteAllBytes(dn + "\\" + partialFileName + "D.ba", ba3.bytes);
                }

                UniversalConfigs LoadConfigRaw(string partialFileName)
                {
                    // Reads the three files written by SaveUniConfigRaw in the same order: info
                    // config, info data, data.
                    UniversalConfigs uni = new UniversalConfigs();
                    uni.ProcesInfoConfig2(new ByteArray(File.ReadAllBytes(dn + "\\" + partialFileName + "I.ba")));
                    uni.ProcesInfoData2(new ByteArray(File.ReadAllBytes(dn + "\\" + partialFileName + "ID.ba")));
                    uni.ProcesData4(new ByteArray(File.ReadAllBytes(dn + "\\" + partialFileName + "D.ba")));
                    return uni;
                }

                UniversalConfigs LoadArchiveRaw(string partialFileName)
                {
                    UniversalConfigs uni = new UniversalConfigs();
                    uni.ProcesInfoConfigArchive2(new ByteArray(File.ReadAllBytes(dn + "\\" + partialFileName + "I.ba")));
                    uni.ProcesInfoDataArchive2(new ByteArray(File.ReadAllBytes(dn + "\\" + partialFileName + "ID.ba")));
                    return uni;
                }
            }

            /// <summary>
            /// Converts a raw device dump, given as a zip file or a folder, into the archive file
            /// fileNameCea. The dump is unpacked into a temporary folder beside fileNameCea, and
            /// configurations are loaded from its .ba files. Each numbered subfolder is read as the
            /// records of that archive number. Errors are logged, not thrown, and the temporary
            /// folder is deleted in every case.
            /// </summary>
            public static void SaveKMBRAW(string fileNameRaw, string fileNameCea, EnvisBusiness m_retisBll, object EnvisFacadeInstance)
            {
                // Find name for temp directory
                string target = Path.GetDirectoryName(fileNameCea) + "\\" + Path.GetRandomFileName();

                ServiceBll.UniversalArchiveDownloader.StoreClass store = null;
                try
                {
                    // Create directory for RAW archive
                    if (string.Equals(Path.GetExtension(fileNameRaw), ".zip", StringComparison.OrdinalIgnoreCase))
                    {
                        // Create directory
                        Directory.CreateDirectory(target);

                        // Unzip archive
                        FastZip fastZip = new FastZip();
                        fastZip.ExtractZip(fileNameRaw, target, null);
                    }
                    else
                    {
                        // File is not zip, copy files as they are to directory
                        CopyFilesRecursively(fileNameRaw, target);
                    }

                    // Create devM from raw files
                    DeviceManager devM = new DeviceManager(ServiceFacade.serviceBll.deviceOperation, m_retisBll, ServiceFacade.serviceBll, EnvisFacadeInstance, null, VersionInformation.AssemblyName, VersionInformation.AssemblyVersion);
                    var deviceUrl = new DeviceUrl();
                    devM.deviceUrl = deviceUrl;
                    // CommIDConfigs
                    UniversalConfigs uni = null;
                    uni = new UniversalConfigs();
                    // These file names match the ones SaveKMBRAWFile writes.
                    uni.ProcesInfoConfig2(new ByteArray(File.ReadAllBytes(target + "\\CI.ba")));
                    uni.ProcesInfoData2(new ByteArray(File.ReadAllBytes(target + "\\CID.ba")));
                    uni.ProcesData4(new ByteArray(File.ReadAllBytes(target + "\\CD.ba")));
                    devM.uni = uni;
                    // StatusConfigs
                    uni = new UniversalConfigs();
                    uni.ProcesInfoConfig2(new ByteArray(File.ReadAllBytes(target + "\\SI.ba")));
                    uni.ProcesInfoData2(new ByteArray(File.ReadAllBytes(target + "\\SID.ba")));
                    uni.ProcesData4(new ByteArray(File.ReadAllBytes(target + "\\SD.ba")));
                    devM.uniS = uni;
                    // Archive def
                    uni = new UniversalConfigs();
                    uni.ProcesInfoConfigArchive2(new ByteArray(File.ReadAllBytes(target + "\\AI.ba")));
                    uni.ProcesInfoDataArchive2(new ByteArray(File.ReadAllBytes(target + "\\AID.ba")));
                    devM.uniA = uni;

                    // The default session is initialized before it is taken for the destination
                    // record below.
                    DataLayerHelper.DefaultSessionInit();
                    // Prepare destination SMP archive
                    byte[] bb;
                    DevExpress.Xpo.Session s = Session.DefaultSession;
                    UniversalConfigs uniIdconfigs = devM.uni;
                    SmpNotebook sNotebook = new SmpNotebook();
                    bb = uniIdconfigs.GetValue<byte[]>(uniIdconfigs.GetConfIC("Archive"), "Notebook", null);
                    if (bb != null && bb.Length == 64)
                        sNotebook = new SmpNotebook(new ByteArray(bb));
                    int ic = uniIdconfigs.GetConfIC("Identify");
                    // Same 26-byte identify layout as in SaveConfigs.
                    ByteArray ba = new ByteArray(26);
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "DeviceNo", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "DeviceType", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "PropsType", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "SoftwareVersion", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "HardwareVersion", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "SoftwareModules", 0));
                    ba.append_u8(uniIdconfigs.GetValue<byte>(ic, "DeviceAddr", 0));
                    ba.append_u8(uniIdconfigs.GetValue<byte>(ic, "BootloaderVersion", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "SubDeviceType1", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "SubDeviceType2", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "SubDeviceType3", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "SubDeviceType4", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "SubDeviceType5", 0));
                    ba.append_u16_BE(uniIdconfigs.GetValue<ushort>(ic, "SubDeviceType6", 0));
                    SmpIdentify idDevice = new SmpIdentify(ba);
                    devM.ident = idDevice;

                    // Fills the device's archive list from the archive definitions; each archive's
                    // type is later looked up there.
                    devM.uniA.UpdateAlist(devM.aList);
                    // Every subfolder name must be an archive number; a non-numeric name makes
                    // int.Parse throw, and the whole conversion is logged as failed.
                    string[] dirs = Directory.GetDirectories(target + "\\");
                    List<int> archives = new List<int>();
                    foreach (string d in dirs)
                        archives.Add(int.Parse(System.IO.Path.GetFileName(d)));
                    DownloadManager m = new DownloadManager(devM, null, EZpusobStahovani.CurrentFast, EDestinationStahovani.DataStoreFile, archives);
                    m.session = s;
                    m.Dest_Set(fileNameCea, EFileType.EnvisServer);
                    m.SaveStatus = true;
                    SmpMeasNameDB rec;
                    rec = new SmpMeasNameDB(sNotebook, devM.ident, m.session);
                    m.RecPath = rec;
                    m.SetNewNotebook(rec.measName, rec.identifyDB.objekt.objekt);
                    store = new StoreClass(m);
                    // Prepare is called once here, before the first Store call.
                    store.Prepare();


                    foreach (int a in archives)
                    {
                        var stats = new SortedRec.CheckStats();
                        // The manager's current archive is switched before the type lookup and
                        // before each Store call.
                        m.Archive = (byte)a;
                        UniversalConfigs.ArchiveProcessor ap = new UniversalConfigs.ArchiveProcessor();

                        // Initialize archive definition
                        EArchiveType at;
                        at = devM.aList.GetByNumber(m.Archive).ArchiveType;
                        // Archives of type NotUsed are skipped.
                        if (at != EArchiveType.NotUsed)
                        {
                            if (!ap.Initialize2(devM.uniA.lInfoArchiveC, devM.uniA.lInfoArchiveD, at, devM.uni))
                            {
                                // The conversion stops here; store.Finish still runs and the
                                // temporary folder is still deleted afterwards.
                                break;
                            }
                            // Devices without a real-time clock get a minimum configuration time.
                            if (!devM.DevV.isRTC)
                            {
                                ap.cfgTime = DateTime.MinValue;
                            }
                            int ic2 = devM.uni.GetConfIC("Install");
                            int hwu = devM.uni.GetValue<int>(ic2, "HW_U", 4);
                            int hwi = devM.uni.GetValue<int>(ic2, "HW_I", 4);
                            UniTypeDescription uniDB = new UniTypeDescription(devM.uniA.lInfoArchiveD, devM.uniA.lInfoArchiveC, ap.ic, at, hwu, hwi);
                            ap.UniDB = uniDB;
                            // Record length is the data length plus a trailer that depends on the
                            // archive version: +2 for 0, +4 for 1, +8 for 2, and +8 plus EccPB for
                            // 3 and 4; other versions keep +2. For example, a 100-byte description
                            // with version 3 and EccPB 4 gives 112.
                            ap.Len = uniDB.Len + 2;
                            if (ap.ArchiveVersion == 0) ap.Len = uniDB.Len + 2;
                            if (ap.ArchiveVersion == 1) ap.Len = uniDB.Len + 4;
                            if (ap.ArchiveVersion == 2) ap.Len = uniDB.Len + 8;
                            if (ap.ArchiveVersion == 3) ap.Len = uniDB.Len + 8 + ap.EccPB;
                            if (ap.ArchiveVersion == 4) ap.Len = uniDB.Len + 8 + ap.EccPB;


                            List<ByteArray> array = new List<ByteArray>();
                            ByteArray part = null;
                            dirs = Directory.GetFiles(string.Format("{0}\\{1}\\", target, a));
                            // Each file in the archive folder is cut into consecutive ap.Len-byte
                            // parts and passed to the store as one download request, as if that
                            // many records had been read from the device.
                            foreach (var file in dirs)
                            {
                                array.Clear();
                                byte[] fromFile = File.ReadAllBytes(file);
                                for (int ix = 0; ix < fromFile.Length;)
                                {
                                    part = new ByteArray(fromFile, ix, ix + ap.Len);
                                    array.Add(part);
                                    ix += ap.Len;
                                }
                                // Store only one record into folder structure = emulate reading file per part
                                DownloadRequest DR = new DownloadRequest(devM, m.Archive, 0, (ushort)array.Count, 0, ap.Len, ap.ArchiveVersion, ap.EccPB);
                                store.Store(ap, DR, array, stats);
                            }
                            // Check statistics are logged once per archive.
                            stats.Log();
                        }
                    }

                    // Runs only when no exception was thrown; the catch closes the store's files
                    // instead.
                    store.Finish();
                }
                catch (Exception e)
                {
					try
					{
                        // Close errors are swallowed so that the original exception is still
                        // logged.
                        if(store != null && store.list != null)
                            for(int i = 0; i < store.list.Count; i++)
                                store.list[i].Close();
					}
					catch (Exception)
					{
					}
                    Zapamatuj.LogException(e);
                }
                // This is cleanup code, the process will will continue executing in spite of this cleanup failing
                try
                {
                    // Runs after both success and failure, deleting the temporary folder and its
                    // copied or unpacked contents.
                    Directory.Delete(target, true);
                }
                catch (Exception) { }
            }

            /// <summary>
            /// Returns true when the channel is open. When it is closed, the channel is first
            /// closed with errors ignored, then reopened after 200 ms with its encryption mode;
            /// false is returned and logged if that open fails. Locking on the channel lets
            /// GetArchiveByParts call this while already holding the same lock, since C# locks are
            /// reentrant on one thread.
            /// </summary>
            public bool isComOpen(AbstractChannel cm)
            {
                lock (cm)
                {
                    if (!cm.isOpen)
                    {
                        try
                        {
                            cm.close(cm.encryptM);
                            System.Threading.Thread.Sleep(200);
                        }
                        catch { }
                        try
                        {
                            cm.open(cm.encryptM);
                            return true;
                        }
                        catch (Exception e)
                        {
                            log.Error("Communication channel is closed.", e);
                            return false;
                        }
                    }
                }
                return true;
            }

            /// <summary>
            /// Downloads one archive record of DR.recordLength bytes in requests of at most
            /// DR.PartLen bytes and returns it as a single ByteArray. It returns null on a stop, a
            /// failure, a wrong total length or a failed first check. The whole exchange runs under
            /// the channel lock, so requests from other threads cannot interleave.
            /// </summary>
            public List<ByteArray> GetArchiveByParts(DownloadRequest DR, SortedRec.CheckStats stats)
            {
                try
                {
                    int len = DR.recordLength;
                    int partLen = DR.PartLen;
                    int parts = DR.PartsCnt;
                    int curSize = 0;
                    int partSize = 0;
                    int ansSize = 0;
                    int cycleCntr = 0;  // used for communication problems
                    List<MessageQuadetorLong> ans = null;
                    List<ByteArray> ret = new List<ByteArray>();


                    lock (DR.devM.cm)
                    {
                        // The loop gives up after five attempts in a row without a valid reply;
                        // each valid reply resets the counter. For example, a 300-byte record with
                        // PartLen 128 is requested as 128, 128 and 44 bytes when each reply
                        // returns the full part.
                        while (curSize < len && cycleCntr < 5)
                        {
                            cycleCntr++;
                            partSize = len - curSize;
                            if (partSize > partLen) partSize = partLen;
                            if (DR.cmControl.Stop) break;
                            // curSize advances by the size actually returned, so the next request
                            // starts where the reply ended.
                            ans = MessageQuadetorLong.DecryptData(DR.devM.cm.communicate(
                                    DR.devM.deviceUrl,
                                    MessageQuadetorLong.getArchiveByParts(DR, curSize, partSize).EncryptData(DR.devM.encryptM),
                                    DR.cmControl),
                                    DR.devM.encryptM);
                            // No reply counts as a failed attempt and triggers an attempt to
                            // reopen the channel.
                            if (ans == null)
                            {
                                isComOpen(DR.devM.cm);
                            }
                            else
                            {
                                // A reply is used only if it carries a payload beyond its 6 bytes
                                // of framing and its CRC checks; other replies count as failed
                                // attempts.
                                if (ans[0].bytes.Length > 6 && ans[0].checkCrc())
                                {
                                    ansSize = ans[0].bytes.Length - 6;
                                    // A payload larger than the whole record is read as a full
                                    // record in another framing: exactly len bytes are taken from
                                    // offset 19 and returned at once, skipping the length and
                                    // first checks.
                                    if (ansSize > len)
                                    {
                                        List<ByteArray> ret2 = new List<ByteArray>();
                                        ans[0].counter = 19; // protect header
                                        ret2.Add(ans[0].read_ByteArray(len));
                                        return ret2;
                                    }

                                    ans[0].counter = 4; // protect header
                                    ret.Add(ans[0].read_ByteArray(ansSize));
                                    curSize += ansSize;
                                    cycleCntr = 0;
                                }
                            }
                        }
                    }

                    if (ret.Count == 0)
                        return null;

                    ByteArray ba = new ByteArray(curSize);
                    for (int i = 0; i < ret.Count; i++)
                        ba.append_ByteArray(ret[i]);

                    // Fewer bytes, left after a stop or five failures, give null instead of a
                    // partial record.
                    if (ba.bytes.Length != len)
                        return null;

                    // Only the first call for a request validates the record with SortedRec.Check;
                    // the flag is then cleared so later calls with the same request skip it.
                    if (DR.FirstCheck)
                    {
                        DR.FirstCheck = false;
                        int back = 0;

                        SortedRec sr1 = default(SortedRec);
                        if (!SortedRec.Check(ba, 0, ref sr1, DR.ArchiveVersion, DR.EccPB, ref back, EArchiveType.DataNumber, stats))
                            return null;
                    }
                    return new List<ByteArray>() { ba };
                }
                catch (Exception e)
                {
                    // Any exception, including one from a malformed reply, is logged and gives
                    // null.
                    log.Error("Bad reply", e);
                }
                return null;
            }
        }
    }
}
