/*
 * Splits the fixed-length records of a downloaded archive into separately stored measurement
 * archives. MeasurementBatch groups the properties of a source type description into items by
 * Group and EM_ prefix. Each item gets its own smaller description and a list of source byte
 * offsets, and its SaveAll rebuilds one row per record: a timestamp, then big-endian floats.
 * H2mArchiveSaver does the same for the 5th to 13th harmonics, but only when a VER1 property is
 * present, creating one item for the master and one per enabled local-bus slot or layer decoded
 * from the configs. Both SaveAll methods register a name record per item, feed rows to a
 * UniAppender, report progress about once a second, honour the Stop flag and close the store list
 * in a finally block. EmiArchiveBuilder holds only fields and an empty constructor here.
 */
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using static QUADETOR.Structures.UniversalConfigs;
using QUADETOR.Types;
using QUADETOR.Types.MM;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        public partial class UniversalArchiveDownloader
        {
            public partial class StoreClass
            {
                //####################################################################################################
                #region UniMM
                public class MeasurementBatch
                {
                    /// <summary>
                    /// One output archive: all source properties that share a Group value and the
                    /// same EM_ flag. Directly read properties get an entry in DataPos, in the
                    /// order they are added to utd. The virtual bit properties made for IO_ inputs
                    /// get no DataPos entry, so DataPos can be shorter than utd.Props.
                    /// </summary>
                    public class Mitem
                    {
                        /// <summary>
                        /// Description built up by Add from renamed clones of the source
                        /// properties. CreateCol treats 8 bytes of its Len as not coming from the
                        /// source columns.
                        /// </summary>
                        public UniTypeDescription utd;
                        /// <summary>
                        /// Null until StoreMeasName finds this item by name. It is then used for
                        /// the last-time lookup and as the appender's target.
                        /// </summary>
                        public SmpMeasNameDB mName;

                        public string name;
                        public int len;
                        /// <summary>
                        /// True when the source UserName began with EM_. It selects type byte 6
                        /// instead of 0 for both the database time lookup and the appender.
                        /// </summary>
                        public bool Elmeter;
                        /// <summary>
                        /// Running count of IO_ properties in this item, used to name the raw
                        /// values _IO1, _IO2 and so on.
                        /// </summary>
                        public int iocnt;
                        /// <summary>
                        /// Byte range of this item's columns within the source record, computed by
                        /// CreateCol from the cumulative item lengths.
                        /// </summary>
                        public int start, stop;

                        /// <summary>
                        /// Byte offset in the source record of each directly read property. SaveAll
                        /// reads one big-endian float from each offset, in this order.
                        /// </summary>
                        public List<int> DataPos = new List<int>();

                        public Mitem(string name)
                        {
                            this.name = name;
                            this.len = 0;
                        }
                    }

                    /// <summary>
                    /// Full source description. Init walks its Props in order, so the property
                    /// order defines the byte offsets.
                    /// </summary>
                    public UniTypeDescription Description;
                    public DownloadManager Downloader;
                    public DeviceManager devM;
                    public UniDataStore DataStore;
                    public ArchiveProcessor ArchiveProcessor;

                    /// <summary>
                    /// Items appear in the order in which each (Group, EM flag) pair is first seen.
                    /// SaveAll processes them in this order and clears the list when done.
                    /// </summary>
                    public List<Mitem> Items = new List<Mitem>();

                    /// <summary>
                    /// The order of the three calls matters: Init creates the items, ApplySizes
                    /// fixes their lengths with CheckProps, and CreateCol needs those lengths.
                    /// GetLastTimeInDB passes ds as null, because it only reads times.
                    /// </summary>
                    public MeasurementBatch(DownloadManager dowM, ArchiveProcessor AP, UniTypeDescription utd, UniDataStore ds)
                    {
                        this.Downloader = dowM;
                        this.devM = dowM.devM;
                        this.Description = utd;
                        this.DataStore = ds;
                        this.ArchiveProcessor = AP;
                        Init();
                        ApplySizes();
                        CreateCol();
                    }

                    /// <summary>
                    /// Builds a throwaway processor and batch from the device configs. It registers
                    /// a name record for every item that has a name and properties, and returns the
                    /// latest last-stored time across those items. If no item qualifies, it returns
                    /// DateTime.MinValue.
                    /// </summary>
                    public static DateTime GetLastTimeInDB(DownloadManager dowMan)
                    {
                        DateTime ret = DateTime.MinValue;

                        ArchiveProcessor AP = CreateAP(dowMan.devM.uni, dowMan.devM.uniA);
                        MeasurementBatch UM = new MeasurementBatch(dowMan, AP, AP.UniDB as UniTypeDescription, null);

                        foreach (MeasurementBatch.Mitem it in UM.Items)
                        {
                            // Same skip rule as SaveAll, so the time lookup only considers items
                            // that would actually be stored.
                            if (it.name == null || it.utd.Props.Count == 0) continue;
                            UM.StoreMeasName(it.name);
                            // The comparison keeps the maximum; an item with nothing stored
                            // contributes whatever value ModelFunc returns for that case.
                            DateTime dt = ModelFunc.GetLastTimeInDB(it.Elmeter ? (byte)6 : (byte)0, it.mName);
                            if (dt > ret) ret = dt;
                        }
                        return ret;
                    }

                    /// <summary>
                    /// Initialises an ArchiveProcessor from the archive info lists and returns null
                    /// if Initialize2 fails. The HW_U and HW_I values of the Install config
                    /// (default 4) are passed on to the type description.
                    /// </summary>
                    public static ArchiveProcessor CreateAP(UniversalConfigs uni, UniversalConfigs uniA)
                    {
                        EArchiveType Arch = EArchiveType.SVSLib;

                        ArchiveProcessor AP = new ArchiveProcessor();
                        if (!AP.Initialize2(uniA.lInfoArchiveC, uniA.lInfoArchiveD, Arch, uni)) return null;

                        int id = uni.GetConfIC("Install");
                        int HsU = uni.GetValue<int>(id, "HW_U", 4);
                        int HsI = uni.GetValue<int>(id, "HW_I", 4);

                        UniTypeDescription uniTypeDescription = new UniTypeDescription(uniA.lInfoArchiveD, uniA.lInfoArchiveC, AP.ic, Arch, HsU, HsI);
                        AP.UniDB = uniTypeDescription;
                        // Record length is the description length plus a trailer that depends on
                        // ArchiveVersion: 2 for v0, 4 for v1, 8 for v2, and 8 plus EccPB for v3
                        // and v4. Any other version keeps the +2 set here. Example: Len 100,
                        // version 3, EccPB 4 gives 112.
                        AP.Len = uniTypeDescription.Len + 2;
                        if (AP.ArchiveVersion == 0) AP.Len = uniTypeDescription.Len + 2;
                        if (AP.ArchiveVersion == 1) AP.Len = uniTypeDescription.Len + 4;
                        if (AP.ArchiveVersion == 2) AP.Len = uniTypeDescription.Len + 8;
                        if (AP.ArchiveVersion == 3) AP.Len = uniTypeDescription.Len + 8 + AP.EccPB;
                        if (AP.ArchiveVersion == 4) AP.Len = uniTypeDescription.Len + 8 + AP.EccPB;
                        return AP;
                    }

                    /// <summary>
                    /// Data starts after RemBytes plus 8 bytes, and each property's offset is the
                    /// running sum of the lengths before it. Example: RemBytes 4 and lengths 4, 4,
                    /// 2 give offsets 12, 16 and 20.
                    /// </summary>
                    void Init()
                    {
                        int pos = Description.RemBytes + 8;
                        for (int i = 0; i < Description.Props.Count; i++)
                        {
                            Add(Description.Props[i], pos);
                            // GetLenAndSet is called for every property, even those Add files
                            // away, so the offsets stay in step with the record layout.
                            pos += Description.Props[i].GetLenAndSet();
                        }
                    }

                    /// <summary>
                    /// Removes an EM_ or IO_ prefix from UserName and sets the matching flag. The
                    /// item itself is chosen by p.Group, not by the stripped name. All renaming is
                    /// done on the clone np.
                    /// </summary>
                    void Add(PropDesc p, int pos)
                    {
                        string desc = p.UserName;
                        bool Emeter = false, isIO = false;
                        if (desc != null)
                        {
                            if (desc.StartsWith("EM_"))
                            {
                                Emeter = true;
                                desc = desc.Remove(0, 3);
                            }
                            else if (desc.StartsWith("IO_"))
                            {
                                isIO = true;
                                desc = desc.Remove(0, 3);
                            }
                        }
                        string sub_desc = p.Group;
                        Mitem it = null;
                        for (int i = 0; i < this.Items.Count; i++)
                        {
                            // A match needs both the same group string and the same EM flag, so
                            // one group with and without EM_ becomes two items. A null group
                            // matches other null groups, giving an item with a null name that
                            // SaveAll skips.
                            if (this.Items[i].name == sub_desc && this.Items[i].Elmeter == Emeter)
                            {
                                it = this.Items[i];
                                break;
                            }
                        }
                        if (it == null)
                        {
                            it = new Mitem(sub_desc);
                            // Item descriptions carry no leading remainder bytes; their rows start
                            // directly with the timestamp.
                            it.utd = new UniTypeDescription();
                            it.utd.RemBytes = 0;
                            it.Elmeter = Emeter;
                            this.Items.Add(it);
                        }
                        string newG = null, newSG = null, newU = null, newP = null;
                        PropDesc np = p.Clone();
                        // For an IO input, the raw value is stored once as _IO<n> with its offset.
                        // Then each bit name returned by ModbusIOSplit becomes a VirtualPropDesc
                        // whose formula reads bit i of that raw value. Example: the third IO in an
                        // item, ioDesc Pump and bit 5 named Alarm give Pump_Alarm, split into
                        // group Pump and user name Alarm, with formula Bit(5;'_IO3').
                        if (isIO)
                        {
                            it.iocnt++;
                            np.Group = null;
                            np.SubGroup = null;
                            np.UserName = "_IO" + it.iocnt;
                            np.PropName = np.UserName;
                            it.utd.Props.Add(np);
                            it.DataPos.Add(pos);
                            // Up to 32 bit names are filled in by ModbusIOSplit; empty or null
                            // slots produce no property.
                            string[] bits = new string[32];
                            string ioDesc;
                            QUADETORConvert.ModbusIOSplit(desc, bits, out ioDesc);
                            for (int i = 0; i < 32; i++)
                            {
                                string b = bits[i];
                                if (!string.IsNullOrEmpty(b))
                                {
                                    SplitName(string.IsNullOrEmpty(ioDesc) ? b : ioDesc + "_" + b, out newG, out newSG, out newU, out newP);
                                    string vzor = $"Bit({i};'{np.PropName}')";
                                    it.utd.Props.Add(new VirtualPropDesc(newU, p.Unit, newG, newSG, DataTypeEnum.None, null) { Vzorec = vzor });
                                }
                            }
                        }
                        else
                        {
                            // Ordinary values get their group, subgroup, user name and property
                            // name from the underscore-separated description.
                            SplitName(desc, out newG, out newSG, out newU, out newP);
                            np.Group = newG;
                            np.SubGroup = newSG;
                            np.UserName = newU;
                            np.PropName = newP;
                            // A UniPropDesc with unit ts has its Type forced to uint.
                            if (np.Unit == "ts" && np is UniPropDesc)
                                (np as UniPropDesc).Type = typeof(uint);
                            it.utd.Props.Add(np);
                            it.DataPos.Add(pos);
                        }
                    }

                    /// <summary>
                    /// Splits on underscores. Examples: A gives user name and property name A. A_B
                    /// gives group A, user name B and property name A_B. A_B_C adds subgroup B.
                    /// With four or more parts, all but the last two are joined into the group with
                    /// slashes: A_B_C_D_E gives group A/B/C, subgroup D, user name E and property
                    /// name A/B/C_D_E.
                    /// </summary>
                    void SplitName(string desc, out string g, out string sg, out string username, out string propname)
                    {
                        string[] names = desc.Split('_');
                        g = null; sg = null; username = null; propname = null;
                        int cnt = names.Length;
                        if (cnt == 1)
                        {
                            username = names[0];
                            propname = username;
                        }
                        else if (cnt == 2)
                        {
                            g = names[0];
                            username = names[1];
                            propname = g + "_" + username;
                        }
                        else if (cnt == 3)
                        {
                            g = names[0];
                            sg = names[1];
                            username = names[2];
                            propname = g + "_" + sg + "_" + username;
                        }
                        else
                        {
                            // cnt becomes the number of leading parts joined with a trailing
                            // slash. The part at index cnt is appended without one, so the group
                            // never ends in a slash.
                            cnt = cnt - 3;
                            for (int i = 0; i < cnt; i++)
                            {
                                g = g + names[i] + "/";
                            }
                            g = g + names[cnt];
                            sg = names[cnt + 1];
                            username = names[cnt + 2];
                            propname = g + "_" + sg + "_" + username;
                        }
                    }
                    /// <summary>
                    /// Must run before CreateCol, because CheckProps settles each item
                    /// description's Len.
                    /// </summary>
                    void ApplySizes()
                    {
                        foreach (Mitem it in Items)
                        {
                            it.utd.CheckProps();
                        }
                    }
                    /// <summary>
                    /// Places the items back to back after RemBytes plus 8, each spanning utd.Len
                    /// minus 8 bytes. Example: RemBytes 4 and item lengths 20 and 16 give item 0
                    /// the range 12 to 24 and item 1 the range 24 to 32.
                    /// </summary>
                    void CreateCol()
                    {
                        int len = 0;
                        foreach (Mitem it in this.Items)
                        {
                            it.start = this.Description.RemBytes + 8 + len;
                            it.stop = this.Description.RemBytes + 8 + len + it.utd.Len - 8;
                            len += it.utd.Len - 8;
                        }
                    }

                    /// <summary>
                    /// Builds an identity record from the device manager's ident and clones the
                    /// downloader's RecPath name record with the new measName and identity, keeping
                    /// the original object. It saves the result to DataStore for PROlan, or through
                    /// EnvisBusiness otherwise. The stored record is then given to every item with
                    /// that name whose mName is still null; EM and non-EM items of the same group
                    /// both get it, and items already set keep their old record.
                    /// </summary>
                    public void StoreMeasName(string measName)
                    {
                        SmpIdentifyDB identifyDB = new SmpIdentifyDB(Downloader.session);
                        identifyDB.Identifycation = devM.ident.Identifycation;
                        identifyDB.DeviceNo = devM.ident.DeviceNo;
                        identifyDB.DeviceAddr = devM.ident.DeviceAddr;
                        identifyDB.BootloaderVersion = devM.ident.BootloaderVersion;
                        identifyDB.HardwareVersion = devM.ident.HardwareVersion;
                        identifyDB.SoftwareModules = devM.ident.SoftwareModules;
                        identifyDB.SoftwareVersion = devM.ident.SoftwareVersion;
                        identifyDB.Archives = 65;

                        // RecPath is cast with as and used at once, so it must hold an
                        // SmpMeasNameDB.
                        SmpMeasNameDB nameDB = (Downloader.RecPath as SmpMeasNameDB).Clone(Downloader.session, true);
                        nameDB.measName = measName;

                        // The object of the path record is carried over, so the new identity hangs
                        // under the same object.
                        identifyDB.objekt = nameDB.identifyDB.objekt;
                        nameDB.identifyDB = identifyDB;

                        // The saved instance replaces nameDB, so items receive the stored record
                        // rather than the unsaved clone.
                        if (Downloader.DestStahovani == EDestinationStahovani.PROlan)
                            nameDB = DataStore.SaveRecord(nameDB);
                        else
                        {
                            nameDB = (devM.envisBusiness as EnvisBusiness).AddRecordAndParents(nameDB);
                            (devM.envisBusiness as EnvisBusiness).addDeviceUrl(devM.deviceUrl.UrlString, nameDB.identifyDB);
                        }
                        for (int j = 0; j < Items.Count; j++)
                        {
                            if (Items[j].mName == null && Items[j].name == measName)
                            {
                                Items[j].mName = nameDB;
                            }
                        }
                    }
                    /// <summary>
                    /// For each item with a name and properties, it registers the name and saves an
                    /// archive definition. It then builds an appender and converts every record in
                    /// storeList.Records order. The last appender argument is true when item length
                    /// times record count exceeds 9,900,000, for example 100 bytes times 100,000
                    /// records gives 10,000,000.
                    /// </summary>
                    public void SaveAll(StoreList storeList, ref DateTime dt, StoreClass sc, CDownloadItem dSatDB, CDownloadItem dSerr)
                    {
                        // StoreList storeList: where to save from

                        UniAppender appender = null;

                        try
                        {
                            // Shared download item whose Stop flag ends the work and whose
                            // counters track good and bad rows.
                            CDownloadItem d = sc.AllArchivesItem;

                            int RecCnt = storeList.Records.Count;
                            int RecLen = storeList.Processor.Len;
                            Stream fs = storeList.stream;
                            // One source buffer of the record length, reused for every record of
                            // every item.
                            ByteArray ba = new ByteArray(RecLen);
                            ByteArray ba2;
                            UniArchiveDefinition ach;
                            // taste stays true only while the first item is processed, so each
                            // record is counted once rather than once per item. first makes the
                            // stop message appear in the log only once.
                            bool taste = true, first = true;

                            foreach (Mitem it in this.Items)
                            {
                                if (it.name == null)
                                {
                                    log.Debug(String.Format("UniMM.SaveAll(ELM={0}): item.name==null", it.Elmeter));
                                    continue;
                                }
                                if (it.utd.Props.Count == 0)
                                {
                                    log.Debug(String.Format("UniMM.SaveAll({0}, ELM={1}): item.utd.Props.Count==0", it.name, it.Elmeter));
                                    continue;
                                }
                                // The row buffer is sized from the item description, which covers
                                // the timestamp and the item's values.
                                ba2 = new ByteArray(it.utd.Len);

                                using (LogEx x = new LogEx(String.Format("UniMM.SaveAll({0}, ELM={1})", it.name, it.Elmeter), true))
                                {
                                    // Must come before the appender is built, because the appender
                                    // is given it.mName.
                                    StoreMeasName(it.name);
                                    ach = DataStore.SaveArchiveDef(new UniArchiveDefinition(it.utd, Downloader.session));
                                    ach.tbd.CheckProps();

                                    // The type byte matches the one GetLastTimeInDB uses for this
                                    // item.
                                    appender = new UniAppender(it.mName, ach, it.Elmeter ? (byte)6 : (byte)0, ArchiveProcessor.period, DataStore, Downloader.session, 0, (it.utd.Len * RecCnt > 9900000));

                                    foreach (SortedRec r in storeList.Records)
                                    {
                                        try
                                        {
                                            // The record is found by its index rather than by its
                                            // position in the sorted list. Example: RecLen 124 and
                                            // index 3 seek to byte 372.
                                            fs.Position = RecLen * r.index;
                                            fs.Read(ba.bytes, 0, RecLen);
                                            // The row is rebuilt from the start: the record time,
                                            // then one big-endian float read from each DataPos in
                                            // order.
                                            ba2.counter = 0;
                                            ba2.append_DateTime_BE(r.Time);
                                            foreach (int pos in it.DataPos)
                                            {
                                                ba.counter = pos;
                                                ba2.append_float_BE(ba.read_float_BE());
                                            }

                                            // Only during the first item is each row counted as
                                            // downloaded, as an append error in dSerr, or as a bad
                                            // download.
                                            bool valid = appender.AddRow(ba2, out bool appareError);

                                            if (taste)
                                            {
                                                dSatDB.ArchiveCnt++;
                                                if (valid)
                                                    d.ArchiveDownloaded++;
                                                else if (appareError)
                                                    dSerr.ArchiveCnt++;
                                                else
                                                    d.BadDownload++;
                                            }
                                        }
                                        catch (AddRowException)
                                        {
                                            // AddRowException aborts the whole save. Any other
                                            // exception is only logged and the next record is
                                            // processed.
                                            throw;
                                        }
                                        catch (Exception ex)
                                        {
                                            x.Add(ex);
                                        }

                                        // Progress is reported at most about once a second;
                                        // ReportProgress updates dt through the ref.
                                        if ((DateTime.Now - dt).TotalSeconds > 1.0)
                                        {
                                            sc.ReportProgress(ref dt);
                                        }
                                        // Stop ends the record loop here, and the item loop below
                                        // ends too, so later items are not stored.
                                        if (d.Stop)
                                        {
                                            if (first)
                                            {
                                                log.Debug("d.Stop=true");
                                                first = false;
                                            }
                                            break;
                                        }
                                    }

                                    // A final progress report. The appender is then finished
                                    // normally and set to null, so the finally block does not
                                    // finish it a second time.
                                    sc.ReportProgress(ref dt);
                                    taste = false;

                                    appender.Finish(true);
                                    appender = null;
                                    x.Finished();

                                    if (d.Stop)
                                    {
                                        if (first)
                                        {
                                            log.Debug("d.Stop=true");
                                            first = false;
                                        }
                                        break;
                                    }
                                }
                            }
                            // Download statistics are finished only when the processor's InfoD
                            // carries them.
                            if (ArchiveProcessor.InfoD != null && ArchiveProcessor.InfoD.DStats != null)
                            {
                                (ArchiveProcessor.InfoD.DStats as DownloadStats).Finish(ArchiveProcessor.InfoD, Downloader, DataStore);
                            }
                            // Clearing the items leaves the batch empty, so a second SaveAll does
                            // nothing.
                            this.Items.Clear();
                        }
                        finally
                        {
                            // appender is non-null here only when an exception left an item
                            // unfinished; it is finished with false.
                            if (appender != null)
                            {
                                appender.Finish(false);
                            }

                            // The store list is closed whether saving succeeded, stopped or threw.
                            storeList.Close();
                        }
                    }
                }
                #endregion
                //####################################################################################################
                #region H2M
                public class H2mArchiveSaver
                {
                    /// <summary>
                    /// One harmonic archive for one device. utdp holds, for each property in utd,
                    /// five source offsets for harmonic orders 5, 7, 9, 11 and 13.
                    /// </summary>
                    public class Mitem
                    {
                        public bool master;
                        public int id;
                        public string name;
                        public UniTypeDescription utd;
                        public SmpMeasNameDB mName;
                        /// <summary>
                        /// The master uses the device manager's ident. The other devices get a
                        /// clone from the decoder with slot and layer bits added.
                        /// </summary>
                        public SmpIdentify ident;
                        /// <summary>
                        /// Filled by AddP in step with utd.Props, so utdp[j] belongs to
                        /// utd.Props[j].
                        /// </summary>
                        public List<int[]> utdp = new List<int[]>();
                    }

                    public UniTypeDescription Description;
                    public DownloadManager Downloader;
                    public DeviceManager devM;
                    public UniDataStore DataStore;
                    public ArchiveProcessor ArchiveProcessor;
                    public UniversalConfigs Configs;
                    /// <summary>
                    /// Name record whose measName becomes the master device's archive name.
                    /// </summary>
                    public SmpMeasNameDB mName;


                    public List<Mitem> list = new List<Mitem>();

                    /// <summary>
                    /// Source offsets of the five harmonics for master voltage, master current and
                    /// local-bus current. A position stays 0 if its property is absent. AddP adds 4
                    /// bytes per phase or channel step.
                    /// </summary>
                    int[] posUM = new int[5], posIM = new int[5], posIF = new int[5];
                    /// <summary>
                    /// Six float-array properties, U1 to U3 then I1 to I3, created only when VER1
                    /// is present. Their indexes 3 to 5 are the current properties.
                    /// </summary>
                    public UniTypeDescription HarmonicDescription;

                    /// <summary>
                    /// Leaves IsVersion1 false, so SaveAll on such an instance returns at once.
                    /// </summary>
                    public H2mArchiveSaver()
                    {
                    }

                    /// <summary>
                    /// ProcessUtd must run first: it finds the offsets and the version and creates
                    /// HarmonicDescription, which SeparateDevices reads.
                    /// </summary>
                    public H2mArchiveSaver(DownloadManager dowM, ArchiveProcessor AP, UniTypeDescription utd, UniDataStore ds, SmpMeasNameDB mName)
                    {
                        this.Downloader = dowM;
                        this.devM = dowM.devM;
                        this.Configs = dowM.devM.uni;
                        this.Description = utd;
                        this.DataStore = ds;
                        this.ArchiveProcessor = AP;
                        this.mName = mName;
                        ProcessUtd();
                        SeparateDevices();
                    }
                    bool IsVersion1;

                    /// <summary>
                    /// Computes offsets the same way as MeasurementBatch.Init: starting at RemBytes
                    /// plus 8 and summing each property's length.
                    /// </summary>
                    void ProcessUtd()
                    {
                        int pos = Description.RemBytes + 8;
                        for (int i = 0; i < Description.Props.Count; i++)
                        {
                            PropDesc pp = Description.Props[i];
                            // The length is taken before the name checks, so pos advances for
                            // every property, matched or not.
                            int dw = pp.GetLenAndSet();
                            if (pp.PropName == "VER1") IsVersion1 = true;
                            else if (pp.PropName == "Master_U5h") posUM[0] = pos;
                            else if (pp.PropName == "Master_U7h") posUM[1] = pos;
                            else if (pp.PropName == "Master_U9h") posUM[2] = pos;
                            else if (pp.PropName == "Master_U11h") posUM[3] = pos;
                            else if (pp.PropName == "Master_U13h") posUM[4] = pos;
                            else if (pp.PropName == "Master_I5h") posIM[0] = pos;
                            else if (pp.PropName == "Master_I7h") posIM[1] = pos;
                            else if (pp.PropName == "Master_I9h") posIM[2] = pos;
                            else if (pp.PropName == "Master_I11h") posIM[3] = pos;
                            else if (pp.PropName == "Master_I13h") posIM[4] = pos;
                            else if (pp.PropName == "LocalBus_I5h") posIF[0] = pos;
                            else if (pp.PropName == "LocalBus_I7h") posIF[1] = pos;
                            else if (pp.PropName == "LocalBus_I9h") posIF[2] = pos;
                            else if (pp.PropName == "LocalBus_I11h") posIF[3] = pos;
                            else if (pp.PropName == "LocalBus_I13h") posIF[4] = pos;
                            pos += dw;
                        }
                        // Without a VER1 property no HarmonicDescription is built. SeparateDevices
                        // and SaveAll then do nothing.
                        if (!IsVersion1) return;
                        HarmonicDescription = new UniTypeDescription();
                        for (int i = 0; i < 3; i++)
                        {
                            // Each property is an array of five big-endian floats labelled with
                            // harmonic orders 5 to 13.
                            UniPropDesc p = new UniPropDesc(typeof(float[]), "h,", "V", "Harmonics/Uh", string.Format("U{0}", i + 1), 1.0f, 0, 0, 0, 5) { ArrayIndexes = new int[] { 5, 7, 9, 11, 13 }, BigEndian = true };
                            HarmonicDescription.Props.Add(p);
                        }
                        for (int i = 0; i < 3; i++)
                        {
                            UniPropDesc p = new UniPropDesc(typeof(float[]), "h,", "A", "Harmonics/Ih", string.Format("I{0}", i + 1), 1.0f, 0, 0, 0, 5) { ArrayIndexes = new int[] { 5, 7, 9, 11, 13 }, BigEndian = true };
                            HarmonicDescription.Props.Add(p);
                        }
                    }


                    void SeparateDevices()
                    {
                        // Moves each of the five positions forward by offset float slots of 4
                        // bytes. Example: posUM[0] of 40 and offset 2 gives 48. Every call gets a
                        // new array, so the shared pos arrays are not changed.
                        void AddP(Mitem it, PropDesc p, int offset, int[] poz)
                        {
                            for (int i = 0; i < poz.Length; i++) poz[i] += offset * 4;
                            it.utd.Props.Add(p.Clone());
                            it.utdp.Add(poz);
                        }
                        // Every device gets voltages U1 to U3 from the master positions at slots 0
                        // to 2. The master takes currents from posIM. Other devices take currents
                        // from posIF at idd*4 plus the phase: all three phases when ch is 0,
                        // otherwise a single property at slot idd*4+(ch-1). Example: idd 2, ch 2,
                        // np 0 gives I1 at slot 9, that is posIF plus 36.
                        Mitem AddDevice(string name, bool master, int idd, int ch, int np)
                        {
                            Mitem it = new Mitem();
                            if (master) it.ident = devM.ident;
                            it.master = master;
                            it.name = name;
                            it.id = idd;
                            it.utd = new UniTypeDescription();
                            AddP(it, HarmonicDescription.Props[0], 0, new int[] { posUM[0], posUM[1], posUM[2], posUM[3], posUM[4] });
                            AddP(it, HarmonicDescription.Props[1], 1, new int[] { posUM[0], posUM[1], posUM[2], posUM[3], posUM[4] });
                            AddP(it, HarmonicDescription.Props[2], 2, new int[] { posUM[0], posUM[1], posUM[2], posUM[3], posUM[4] });
                            if (master)
                            {
                                AddP(it, HarmonicDescription.Props[3], 0, new int[] { posIM[0], posIM[1], posIM[2], posIM[3], posIM[4] });
                                AddP(it, HarmonicDescription.Props[4], 1, new int[] { posIM[0], posIM[1], posIM[2], posIM[3], posIM[4] });
                                AddP(it, HarmonicDescription.Props[5], 2, new int[] { posIM[0], posIM[1], posIM[2], posIM[3], posIM[4] });
                            }
                            else
                            {
                                if (ch == 0)
                                {
                                    AddP(it, HarmonicDescription.Props[3], idd * 4, new int[] { posIF[0], posIF[1], posIF[2], posIF[3], posIF[4] });
                                    AddP(it, HarmonicDescription.Props[4], idd * 4 + 1, new int[] { posIF[0], posIF[1], posIF[2], posIF[3], posIF[4] });
                                    AddP(it, HarmonicDescription.Props[5], idd * 4 + 2, new int[] { posIF[0], posIF[1], posIF[2], posIF[3], posIF[4] });
                                }
                                else
                                {
                                    ch--;
                                    int currentPropIndex = 3;
                                    // np chooses I1, I2 or I3 for 0, 1 or 2; any other value keeps
                                    // I1.
                                    if (np == 0) currentPropIndex = 3;
                                    else if (np == 1) currentPropIndex = 4;
                                    else if (np == 2) currentPropIndex = 5;
                                    if (ch == 0)
                                        AddP(it, HarmonicDescription.Props[currentPropIndex], idd * 4, new int[] { posIF[0], posIF[1], posIF[2], posIF[3], posIF[4] });
                                    else if (ch == 1)
                                        AddP(it, HarmonicDescription.Props[currentPropIndex], idd * 4 + 1, new int[] { posIF[0], posIF[1], posIF[2], posIF[3], posIF[4] });
                                    else if (ch == 2)
                                        AddP(it, HarmonicDescription.Props[currentPropIndex], idd * 4 + 2, new int[] { posIF[0], posIF[1], posIF[2], posIF[3], posIF[4] });
                                }
                            }
                            // Sizes are settled before the item is listed. The list order is the
                            // master first, then devices in decoding order.
                            it.utd.CheckProps();
                            list.Add(it);
                            return it;
                        }

                        if (!IsVersion1) return;

                        // The master is added before any local-bus device and is named after the
                        // measurement name record.
                        AddDevice(mName.measName, true, 0, 0, 0); //Master
                        EMIdecoder decoder = new EMIdecoder();
                        decoder.GetFromUNI(Configs);
                        // id grows once per enabled slot, not per layer. All layers of one CT slot
                        // therefore share the same block of four current slots.
                        int id = 0;
                        // The name is the first name of entry r plus a dot and the per-slot name,
                        // or dn when that name is empty. The ident comes from the decoder or is
                        // created for the device. The clone's deviceType gets s shifted left 8 and
                        // ch shifted left 13. Example: s 2 and ch 3 add 512 and 24576.
                        void Setit(int r, int ii, int no, string dn, int s, int ch, int np)
                        {
                            string name;
                            name = string.IsNullOrEmpty(decoder.list[r].names[ii]) ? decoder.list[r].names[0] + "." + dn : decoder.list[r].names[0] + "." + decoder.list[r].names[ii];
                            SmpIdentify ident = decoder.list[r].ident;
                            if (ident == null) ident = decoder.CreateNewIdentForDevice(r);
                            Mitem it = AddDevice(name, false, id, ch, np);
                            it.id = id;
                            it.ident = ident.Clone();
                            it.ident.Identifycation.deviceType |= (ushort)((s << 8) | (ch << 13));
                        }
                        // Walks the first half of decoder.C entries and, for each, four slots s,
                        // whose enable bits in Status are 16 shifted by s (bits 4 to 7).
                        for (int r = 0; r < (decoder.C / 2); r++)
                        {
                            for (int s = 0; s < 4; s++)
                            {
                                if ((decoder.list[r].Status & (16 << s)) != 0)
                                {
                                    // With CT value 1 each enabled layer becomes its own device.
                                    // Otherwise the slot becomes one three-phase device named
                                    // F<s+1> with ch 0.
                                    if (decoder.list[r].install.CT[s] == 1)
                                    {
                                        for (int layer = 0; layer < 3; layer++)
                                        {
                                            int pol = decoder.list[r].install.Polarity[3 * s + layer]; // polarity/layer: bit0 = enable that layer, 6,7 = which layer is it
                                            if ((pol & 1) == 1)
                                            {
                                                // Bits 6 and 7 with values 1, 2 or 3 select the
                                                // current property 0, 1 or 2. When they are 0, the
                                                // layer number is used. Example: s 1 and layer 2
                                                // read name index 6, fallback F2.3 and ch 3.
                                                int namePos = layer;
                                                if ((pol & (3 << 6)) == (1 << 6)) namePos = 0;
                                                else if ((pol & (3 << 6)) == (2 << 6)) namePos = 1;
                                                else if ((pol & (3 << 6)) == (3 << 6)) namePos = 2;
                                                Setit(r, 1 + s * 3 + layer, 100 * s + layer, string.Format("F{0}.{1}", s + 1, layer + 1), s + 1, layer + 1, namePos);
                                            }
                                        }
                                    }
                                    else Setit(r, 1 + s * 3, 100 * s, string.Format("F{0}", s + 1), s + 1, 0, 0);
                                    id++;
                                }
                            }
                        }
                    }
                    /// <summary>
                    /// Unlike MeasurementBatch.StoreMeasName, this creates a new name record under
                    /// a clone of the path record's object and returns it rather than assigning it
                    /// to items.
                    /// </summary>
                    SmpMeasNameDB StoreMeasName(string measName, SmpIdentify ident)
                    {
                        SmpIdentifyDB idDB = new SmpIdentifyDB(Downloader.session);
                        idDB.Identifycation = ident.Identifycation;
                        idDB.DeviceNo = ident.DeviceNo;
                        idDB.DeviceAddr = ident.DeviceAddr;
                        idDB.BootloaderVersion = ident.BootloaderVersion;
                        idDB.HardwareVersion = ident.HardwareVersion;
                        idDB.SoftwareModules = ident.SoftwareModules;
                        idDB.SoftwareVersion = ident.SoftwareVersion;
                        idDB.Archives = 65;
                        SmpObjectDB objOld = (Downloader.RecPath as SmpMeasNameDB).identifyDB.objekt;
                        SmpObjectDB objDB = objOld.Clone(Downloader.session, 100);
                        idDB.objekt = objDB;
                        SmpMeasNameDB nameDB = new SmpMeasNameDB(measName, Downloader.session, idDB);
                        if (Downloader.DestStahovani == EDestinationStahovani.PROlan)
                            nameDB = DataStore.SaveRecord(nameDB);
                        else
                        {
                            nameDB = (devM.envisBusiness as EnvisBusiness).AddRecordAndParents(nameDB);
                            (devM.envisBusiness as EnvisBusiness).addDeviceUrl(devM.deviceUrl.UrlString, nameDB.identifyDB);
                        }
                        return nameDB;
                    }

                    /// <summary>
                    /// Works like MeasurementBatch.SaveAll, except that names get an _H2M suffix,
                    /// the type byte is always 0, and each row holds five floats per property read
                    /// through utdp. The master's six properties give 30 floats after the
                    /// timestamp.
                    /// </summary>
                    public void SaveAll(StoreList storeList, ref DateTime dt, StoreClass sc, CDownloadItem dSatDB, CDownloadItem dSerr)
                    {
                        // The return comes before the try block, so the finally block with
                        // storeList.Close does not run in that case.
                        if (!IsVersion1) return;
                        UniAppender appender = null;
                        try
                        {
                            CDownloadItem d = sc.AllArchivesItem;
                            int RecCnt = storeList.Records.Count;

                            int RecLen = storeList.Processor.Len;
                            Stream fs = storeList.stream;
                            ByteArray ba = new ByteArray(RecLen);
                            ByteArray ba2;
                            UniArchiveDefinition ach;

                            bool taste = true, first = true;

                            foreach (Mitem it in this.list)
                            {
                                if (it.name == null)
                                {
                                    log.Debug("H2M.SaveAll(): item.name==null");
                                    continue;
                                }
                                if (it.utd.Props.Count == 0)
                                {
                                    log.Debug("UniMM.SaveAll(" + it.name + "): item.utd.Props.Count==0");
                                    continue;
                                }
                                using (LogEx x = new LogEx("UniMM.SaveAll(" + it.name + ")", true))
                                {
                                    ba2 = new ByteArray(it.utd.Len);
                                    // Each device gets its own name record here, built from its
                                    // own ident.
                                    it.mName = StoreMeasName(it.name + "_H2M", it.ident);

                                    ach = DataStore.SaveArchiveDef(new UniArchiveDefinition(it.utd, Downloader.session));
                                    ach.tbd.CheckProps();

                                    // The large-data flag uses the same 9,900,000 threshold as
                                    // MeasurementBatch.SaveAll.
                                    appender = new UniAppender(it.mName, ach, 0, ArchiveProcessor.period, DataStore, Downloader.session, 0, (it.utd.Len * RecCnt > 9900000));

                                    foreach (SortedRec r in storeList.Records)
                                    {
                                        try
                                        {
                                            // The row buffer is reset and stamped before the seek.
                                            // The order does not matter because the source and row
                                            // buffers are separate.
                                            ba2.counter = 0;
                                            ba2.append_DateTime_BE(r.Time);

                                            fs.Position = RecLen * r.index;
                                            fs.Read(ba.bytes, 0, RecLen);
                                            // utdp[j][i] is the offset of harmonic i of property
                                            // j; the five values are appended in harmonic order 5,
                                            // 7, 9, 11, 13.
                                            for (int j = 0; j < it.utd.Props.Count; j++)
                                            {
                                                for (int i = 0; i < 5; i++)
                                                {
                                                    ba.counter = it.utdp[j][i];
                                                    ba2.append_float_BE(ba.read_float_BE());
                                                }
                                            }
                                            bool valid = appender.AddRow(ba2, out bool appareError);

                                            if (taste)
                                            {
                                                dSatDB.ArchiveCnt++;
                                                if (valid)
                                                    d.ArchiveDownloaded++;
                                                else if (appareError)
                                                    dSerr.ArchiveCnt++;
                                                else
                                                    d.BadDownload++;
                                            }
                                        }
                                        catch (AddRowException)
                                        {
                                            // As in MeasurementBatch.SaveAll, only AddRowException
                                            // ends the save; other errors are logged per record.
                                            throw;
                                        }
                                        catch (Exception ex)
                                        {
                                            x.Add(ex);
                                        }

                                        if ((DateTime.Now - dt).TotalSeconds > 1.0)
                                        {
                                            sc.ReportProgress(ref dt);
                                        }
                                        if (d.Stop)
                                        {
                                            if (first)
                                            {
                                                log.Debug("d.Stop=true");
                                                first = false;
                                            }
                                            break;
                                        }
                                    }

                                    sc.ReportProgress(ref dt);
                                    // Counters only cover the first device processed, so each
                                    // source record is counted once.
                                    taste = false;

                                    appender.Finish(true);
                                    appender = null;
                                    x.Finished();

                                    if (d.Stop)
                                    {
                                        if (first)
                                        {
                                            log.Debug("d.Stop=true");
                                            first = false;
                                        }
                                        break;
                                    }
                                }
                            }

                            if (ArchiveProcessor.InfoD != null && ArchiveProcessor.InfoD.DStats != null)
                            {
                                (ArchiveProcessor.InfoD.DStats as DownloadStats).Finish(ArchiveProcessor.InfoD, Downloader, DataStore);
                            }
                            // Clearing the list makes a repeated SaveAll store nothing.
                            list.Clear();
                        }
                        finally
                        {
                            // Finishes a half-built archive with false if an exception escaped
                            // mid-item, then closes the store list.
                            if (appender != null)
                            {
                                appender.Finish(false);
                            }
                            storeList.Close();
                        }


                    }


                }
                #endregion
                //####################################################################################################
                #region EMI
                public partial class EmiArchiveBuilder
                {
                    public UniTypeDescription TypeDescription;
                    public DownloadManager Downloader;
                    public DeviceManager devM;
                    public UniDataStore DataStore;
                    public ArchiveProcessor ArchiveProcessor;
                    public UniversalConfigs Configs;
                    public SmpMeasNameDB mName;
                    public bool IsEnergyV2;
                    public int RemoveLen;

                    /// <summary>
                    /// Empty on construction; nothing in this class fills it.
                    /// </summary>
                    public List<Dinfo> data = new List<Dinfo>();
                    public List<Mitem> Items = new List<Mitem>();

                    /// <summary>
                    /// StartPos and StopPos both start at -1 until something assigns them.
                    /// </summary>
                    public int StartPos = -1;
                    public int StopPos = -1;

                    /// <summary>
                    /// Starts at -1 until something assigns it.
                    /// </summary>
                    public int DataPosStatus = -1;

                    /// <summary>
                    /// Sets no fields; every field keeps its default or initializer value.
                    /// </summary>
                    public EmiArchiveBuilder()
                    {

                    }
                }
                #endregion
                //####################################################################################################
            }
        }
    }
}
