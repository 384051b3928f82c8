/*
 * Downloads one device archive in address-interval chunks, checks and stores each record, and
 * builds electricity-meter measurement records per device. Download2 sizes a record from the
 * archive version and the unified configuration. It then walks the task list's intervals, issues
 * DownloadRequest batches and hands each batch, with one shared CheckStats, to store.Store, while
 * updating progress, speed and status on the download items. SortedRec.Check validates a raw
 * record by its header fields, checksum, optional per-512-byte ECC and timestamp range, and counts
 * each failure kind in the CheckStats that Download2 logs once at the end. CreateElMeasures and
 * AddChannelValues turn configured per-channel float arrays into measurement channels, and
 * StoreClass prepares the identification and measurement-name records a download writes into.
 */
using System;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using ENVIS.Model;
using QUADETOR.Lib;
using System.ComponentModel;
using log4net;
using QUADETOR.Types;
using QUADETOR.Types.MM;
using QUADETOR.Exceptions;
using ENVIS.Dal;
using System.Linq;
using System.Data;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.CommunicationManagement;
using static QUADETOR.Structures.UniversalConfigs;
using MMR = ENVIS.Model;

namespace ENVIS.Business
{
    ///<summary>
    ///Rozhraní aplikační služby
    ///</summary>
    public partial class ServiceBll
    {
        public partial class UniversalArchiveDownloader
        {
            /// <summary>
            /// Runs one archive download. It initializes the ArchiveProcessor and computes the
            /// record length, then rejects an oversized or unknown-version archive by setting an
            /// Error status on the item and returning. Otherwise it processes every uncompleted
            /// work item until stopped or skipped, and finally sets speed and a final status. If
            /// Initialize2 fails it returns before any download item is touched.
            /// </summary>
            public void Download2(DownloadManager dowMan, ArchiveDownloadTaskList TaskList)
            {
                DeviceManager devM = dowMan.devM;

                ArchiveProcessor AP = new ArchiveProcessor();
                // The archive type is looked up by dowMan.Archive and drives both processor
                // initialization and the UniTypeDescription built below.
                EArchiveType AT = devM.aList.GetByNumber(dowMan.Archive).ArchiveType;
                if (!AP.Initialize2(devM.uniA.lInfoArchiveC, devM.uniA.lInfoArchiveD, AT, devM.uni))
                    return;
                // When devM.DevV.isRTC is false, cfgTime is reset to DateTime.MinValue before the
                // record info is initialized.
                if (!devM.DevV.isRTC)
                    AP.cfgTime = DateTime.MinValue;
                AP.InfoD.Init(TaskList.Ainfo,TaskList.DStats);

                // HW_U and HW_I come from the "Install" configuration section and each defaults to
                // 4 when absent; they feed UniTypeDescription, whose Len is the base record
                // length.
                int ici2 = devM.uni.GetConfIC("Install");
                int HW_U = devM.uni.GetValue<int>(ici2, "HW_U", 4);
                int HW_I = devM.uni.GetValue<int>(ici2, "HW_I", 4);

                UniTypeDescription ud = new UniTypeDescription(devM.uniA.lInfoArchiveD,devM.uniA.lInfoArchiveC, AP.ic, AT, HW_U, HW_I);
                AP.UniDB = ud;
                // For each version the record length adds to ud.Len the header bytes that
                // SortedRec.Check reads before the timestamp: 2 for version 0, 4 for 1, 8 for 2,
                // and 8 plus EccPB for 3 and 4. Example: ud.Len 100, version 3 and EccPB 6 give
                // Len 114. Versions above 4 keep ud.Len + 2 and are rejected below.
                AP.Len = ud.Len + 2;
                if (AP.ArchiveVersion == 0)
                    AP.Len = ud.Len + 2;
                if (AP.ArchiveVersion == 1)
                    AP.Len = ud.Len + 4;
                if (AP.ArchiveVersion == 2)
                    AP.Len = ud.Len + 8;
                if (AP.ArchiveVersion == 3)
                    AP.Len = ud.Len + 8 + AP.EccPB;
                if (AP.ArchiveVersion == 4)
                    AP.Len = ud.Len + 8 + AP.EccPB;

                // d is the list item and d2 the entry for this archive number, or a fresh
                // CDownloadItem when the list has none, so the status updates below always have a
                // target.
                CDownloadItem d = dowMan.downloadItem;
                CDownloadItem d2 = d.GetItemByArchNumber(dowMan.Archive);
                if (d2 == null)
                    d2 = new CDownloadItem();

                d2.ArchiveDownloaded = 0;

                // RearangeList runs before the size and version checks, so the list is reordered
                // even when the download is then rejected.
                TaskList.RearangeList();

                // MaxArchSize is read from configuration section 0 with a default of 15000; a
                // length equal to the limit is already rejected.
                int maxarch = devM.uni.GetValue<int>(0, "MaxArchSize", 15000);
                if (AP.Len >= maxarch)
                {
                    log.Error(string.Format("Archiv ma neplatnou velikost. Len={0}, MaxArchSize={1}", AP.Len, maxarch));
                    d2.eStatus = CDownloadItem.Estatus.Error;
                    d2.sStatus = string.Format("Arch Size > MaxArchSize ({0}:{1})", AP.Len, maxarch);
                    return;
                }

                if (AP.ArchiveVersion > 4)
                {
                    log.Error(string.Format("Archiv ma neznamy format. AP.ArchiveVersion={0}", AP.ArchiveVersion));
                    d2.eStatus = CDownloadItem.Estatus.Error;
                    d2.sStatus = string.Format("ArchiveVersion > 4 ({0})", AP.ArchiveVersion);
                    return;
                }

                // start is the origin of the total duration, updatetime opens the speed window and
                // DelayTime throttles progress reports. l accumulates bytes in the current speed
                // window, and allcnt counts buffers actually returned over the whole run.
                DateTime start;
                DateTime updatetime;
                DateTime DelayTime;
                DateTime timer = updatetime = DelayTime = start = DateTime.Now;
                int allcnt = 0;
                uint l = 0;
                // One CheckStats collects failure counts from every request of this run and is
                // logged once after the loop.
                SortedRec.CheckStats cs = new SortedRec.CheckStats();
                foreach (WorkerInput wi in TaskList.wi_List)
                {
                // The skip and stop flags are checked before each work item as well as after each
                // chunk and after each item.
                if (dowMan.SkipDownload) break;
                if (dowMan.Stop) break;
                var start_pos = wi.interval.startAddress;
                var stop_pos = wi.interval.stopAddress;
                var replyCnt = wi.replyCount;
                var archCnt = wi.archiveCount;
                
                // Work items whose stop address exceeds 4000000000 are skipped without being
                // marked completed, as are items already completed.
                if (stop_pos > 4000000000u)
                    continue;
                if (wi.Completed)
                    continue;

                // start_pos advances by replyCnt * archCnt per request until it passes stop_pos,
                // which is inclusive.
                for (; start_pos <= stop_pos; )
                {
                    // When a full request would overrun the interval, replyCnt is cut to the
                    // number of whole archCnt groups left; if none fits, a single reply carries
                    // the remaining records. Example: start 0, stop 9, replyCnt 4, archCnt 3 gives
                    // 12 > 10, so replyCnt = 10/3 = 3 and 9 records go; at start 9, 9 + 9 > 10 and
                    // 1/3 = 0, so replyCnt becomes 1 and archCnt 1.
                    if (start_pos + replyCnt * archCnt > stop_pos + 1)
                    {
                        replyCnt = (byte)((stop_pos - start_pos + 1) / archCnt);
                        if (replyCnt == 0)
                            {
                                replyCnt = 1;
                                archCnt = (ushort)(stop_pos - start_pos + 1);
                            }
                    }
                    // An archCnt of zero would never advance start_pos, so the interval loop ends
                    // instead.
                    if (archCnt == 0)
                        break;
                    DownloadRequest rq = new DownloadRequest(devM, dowMan.Archive, start_pos, archCnt, replyCnt, AP.Len, AP.ArchiveVersion, AP.EccPB);

                    // ba may be null; it is passed to Store as is, and a null result counts as
                    // zero received buffers below.
                    List<ByteArray> ba = TryGetArchive(rq,cs);

                    store.Store(AP, rq, ba, cs);
                    // DownloadedSize and the windowed byte count use the requested record count
                    // times Len, not the number of buffers received.
                    start_pos += (uint)(replyCnt * archCnt);
                    dowMan.DownloadedSize += archCnt * replyCnt * AP.Len;
                    int ba_cnt = 0;
                    if (ba != null)
                        ba_cnt = ba.Count;

                    if (ba != null)
                        allcnt += ba.Count;
                    var deltaTimer = DateTime.Now - timer;
                    timer = DateTime.Now;

                    l += (uint)(replyCnt * archCnt * AP.Len);
                    // Once the window exceeds three seconds, speed is shown on both d and d2 in
                    // kB/s with 1024 bytes per kB, and the window restarts. Example: 30000 bytes
                    // over 3.5 s shows 8.4 kB/s.
                    if ((DateTime.Now - updatetime).TotalSeconds > 3)
                    {
                        var speed = (float)l / (float)(DateTime.Now - updatetime).TotalSeconds / 1024;
                        d2.sStatus = speed.ToString("0.0") + " kB/s";
                        d.sStatus = speed.ToString("0.0") + " kB/s";
                        updatetime = DateTime.Now;
                        l = 0;
                    }

                    d2.ReportDownload(rq, ba);

                    // ArchiveDownloaded counts requested records, and BadDownload counts those
                    // requested but not returned; 9 requested with 7 buffers returned adds 2.
                    d2.ArchiveDownloaded += replyCnt * archCnt;
                    d2.BadDownload += replyCnt * archCnt - ba_cnt;
                    d2.sProgress = d2.ArchiveDownloaded.ToString() + " / " + d2.ArchiveCnt.ToString();
                    if (d2.BadDownload != 0)
                        d2.sProgress += " Bad: " + d2.BadDownload.ToString();
                    // The integer percentage is guarded against an ArchiveCnt of zero; 250 of 1000
                    // gives 25.
                    if (d2.ArchiveCnt > 0)
                        d2.vProgress = d2.ArchiveDownloaded * 100 / d2.ArchiveCnt;
                    d.vProgress = d.GetvProgressOfList();
                    // Progress is pushed through dowMan.bw at most about once per second, and only
                    // when dowMan.bw is set.
                    var DelayTime2 = DateTime.Now - DelayTime;
                    if (DelayTime2.TotalSeconds > 1)
                    {
                        DelayTime = DateTime.Now;

                        if (dowMan.bw != null)
                            dowMan.bw.ReportProgress(0, dowMan);
                    }
                    // d2.Stop or dowMan.Stop ends this interval. SkipDownload2 also ends it, after
                    // writing the next unread address back into the interval's startAddress.
                    if (d2.Stop || dowMan.Stop)
                        break;
                    if (dowMan.SkipDownload2)
                    {
                        wi.interval.startAddress = start_pos;
                        break;
                    }
                }
                // The work item is marked completed whenever its interval loop ends, including
                // after a break.
                wi.Completed = true;
                if (d2.Stop)
                    break;
                if (dowMan.Stop)
                    break;
                if(dowMan.SkipDownload)
                    break;
                }
                //satistika
                cs.Log();
                // When skipping, the task list is kept on dowMan.LastTaskList.
                if (dowMan.SkipDownload)
                {
                    dowMan.LastTaskList = TaskList;
                }
                // Advanced archive information is reread only when neither stop flag is set.
                if (!d2.Stop && !dowMan.Stop)
                {
                    AP.InfoD.Ainfo2 = (devM.ServiceBll as ServiceBll).GetAdvancedArchiveInformationUNI(dowMan.devM, dowMan.Archive);
                }
                // The overall speed uses only buffers actually returned (allcnt) times Len over
                // the full elapsed time, unlike the windowed speed, which uses requested counts.
                var dtime = DateTime.Now - start;
                var speed2 = ((float)allcnt * (float)AP.Len / (float)dtime.TotalSeconds / 1024);
                d2.sStatus = speed2.ToString("0.0") + " kB/s";
                // The final status is Abort when d2.Stop is set, otherwise Break_DownloadedChart
                // when SkipDownload is set, otherwise Ok. The last progress report below bypasses
                // the one-second throttle.
                if (d2.Stop)
                    d2.eStatus = CDownloadItem.Estatus.Abort;
                else if (dowMan.SkipDownload)
                    d2.eStatus = CDownloadItem.Estatus.Break_DownloadedChart;
                else
                    d2.eStatus = CDownloadItem.Estatus.Ok;

                if (dowMan.bw != null)
                    dowMan.bw.ReportProgress(0, dowMan);
            }//Download 2

            /// <summary>
            /// For each device that EMIdecoder decodes from the unified configuration, an
            /// SmpMeasNameDB is created from the device's SetName and ident and saved. An ELMETER
            /// UniTypeConstructor then gets up to eight energy channels from the "El" section of
            /// context.uniAct, plus the electricity properties, before being finished. The method
            /// returns early when no device list is obtained. context, devices and index are passed
            /// by ref so AddChannelValues works on the current device and on the context's
            /// constructor.
            /// </summary>
            internal static void CreateElMeasures(ref DownloadContext context)
            {
                // DeviceListHolder and IndexHolder are structs, assigned field by field without a
                // constructor call.
                DeviceListHolder devices;
                devices.ld = EMIdecoder.GetDevices(context.dowMan.devM.uni);
                if (devices.ld == null)
                    return;
                int elIc = context.uniAct.GetConfIC("El");
                // Each array is read with a null default; a missing key yields null, and
                // AddChannelValues then adds nothing for that name.
                float[] plusAi = context.uniAct.GetValue<float[]>(elIc, "S+Ai", null);
                float[] minusAc = context.uniAct.GetValue<float[]>(elIc, "S-Ac", null);
                float[] minusAi = context.uniAct.GetValue<float[]>(elIc, "S-Ai", null);
                float[] plusAc = context.uniAct.GetValue<float[]>(elIc, "S+Ac", null);
                float[] plusRi = context.uniAct.GetValue<float[]>(elIc, "S+Ri", null);
                float[] plusRc = context.uniAct.GetValue<float[]>(elIc, "S+Rc", null);
                float[] minusRi = context.uniAct.GetValue<float[]>(elIc, "S-Ri", null);
                float[] minusRc = context.uniAct.GetValue<float[]>(elIc, "S-Rc", null);
                IndexHolder index;
                index.i = 0;
                while (index.i < devices.ld.Count)
                {
                    context.m = new SmpMeasNameDB(devices.ld[index.i].SetName, devices.ld[index.i].ident, context.dowMan.session);
                    // context.m is replaced by the record SaveRecord returns, so the constructor
                    // below is built on that returned record.
                    context.m = context.ds.SaveRecord(context.m);
                    context.utc = new UniTypeConstructor(context.m, context.ds, context.dowMan.session, context.t, context.period, EArchiveType.ELMETER);
                    // The four active-energy arrays use Wh and the four reactive ones varh, and
                    // channels are added in this fixed order for every device.
                    AddChannelValues(plusAi, "+Ai", "Wh", ref context, ref devices, ref index);
                    AddChannelValues(minusAc, "-Ac", "Wh", ref context, ref devices, ref index);
                    AddChannelValues(minusAi, "-Ai", "Wh", ref context, ref devices, ref index);
                    AddChannelValues(plusAc, "+Ac", "Wh", ref context, ref devices, ref index);
                    AddChannelValues(plusRi, "+Ri", "varh", ref context, ref devices, ref index);
                    AddChannelValues(plusRc, "+Rc", "varh", ref context, ref devices, ref index);
                    AddChannelValues(minusRi, "-Ri", "varh", ref context, ref devices, ref index);
                    AddChannelValues(minusRc, "-Rc", "varh", ref context, ref devices, ref index);
                    UniArchiveBase.AddELProps(context.utc.utd.Props);
                    context.utc.Finish();
                    index.i++;
                }
            }

            /// <summary>
            /// Adds channels for devices.ld[index.i] from one value array. When device.b3 is set, a
            /// channel with the bare name takes v[device.di + 3]; then each phase 0 to 2 whose
            /// device.bP flag is set gets a channel named with the phase number appended, taking
            /// v[device.di + device.pi[phase]]. Example: name "+Ai", di 8 and pi[0] 0 give "+Ai1"
            /// from v[8]. Null or empty arrays add nothing, and every channel is tagged "T1".
            /// </summary>
            internal static void AddChannelValues(float[] v, string name, string unit, ref DownloadContext context, ref DeviceListHolder devices, ref IndexHolder index)
            {
                if (v == null || v.Length == 0)
                    return;
                var device = devices.ld[index.i];
                if (device.b3)
                    context.utc.AddDoubleC(name, unit, "T1", "", (double)v[device.di + 3]);
                for (int phase = 0; phase < 3; phase++)
                {
                    if (device.bP[phase])
                        context.utc.AddDoubleC(string.Format("{0}{1}", name, phase + 1), unit, "T1", "", (double)v[device.di + device.pi[phase]]);
                }
            }

            /// <summary>
            /// Refers to one archive record by its index and decoded time, with OK false when the
            /// header sums differ. CompareTo orders records by Time only, so index, OK and TimeNs
            /// do not affect sorting. The static helpers validate raw records.
            /// </summary>
            public struct SortedRec : IComparable
            {
                public DateTime Time;
                public ulong TimeNs;
                public int index;
                public bool OK;

                /// <summary>
                /// Per-run counters for rejected records, one per failure kind in Check. AddLen and
                /// AddSUM also track the min and max of the version-4 u32 header field seen on
                /// length-65535 failures and on ECC failures.
                /// </summary>
                public class CheckStats
                {
                    public int Length65535;
                    public uint IdLMin, IdLMax;
                    public int SumIdHits;
                    public uint IdSMin, IdSMax;
                    public int Sum;
                    public int Length, Time0, TimeF, Time2000, Time2100;
                    public CheckStats()
                    {
                        // The mins start at UInt32.MaxValue so the first id replaces them; the
                        // maxes start at 0 and never take UInt32.MaxValue.
                        IdLMin = IdSMin = UInt32.MaxValue;
                    }
                    public void AddLen(uint id)
                    {
                        if (id < IdLMin)
                            IdLMin = id;
                        if (id > IdLMax && id != UInt32.MaxValue)
                            IdLMax = id;
                        Length65535++;
                    }
                    public void AddSUM(uint id)
                    {
                        if (id < IdSMin)
                            IdSMin = id;
                        if (id > IdSMax && id != UInt32.MaxValue)
                            IdSMax = id;
                        SumIdHits++;
                    }
                    public void Log()
                    {
                        // Nothing is logged when every counter is zero. Otherwise the header line
                        // totals all counters, one line is added per non-zero kind, and the text
                        // goes out at debug level.
                        if (Length65535 > 0 || SumIdHits > 0 || Sum > 0 || Length > 0 || Time0 > 0 || TimeF > 0 || Time2000 > 0 || Time2100 > 0)
                        {
                            System.Text.StringBuilder sb = new System.Text.StringBuilder(
                                  string.Format("Incorrect BA: {0}\r\n",
                                    Length65535 + SumIdHits + Sum + Length + Time0 + TimeF + Time2000 + Time2100));
                            // While a min is still UInt32.MaxValue, the max is printed as
                            // UInt32.MaxValue as well.
                            if (Length65535 > 0)
                                sb.AppendLine(string.Format("Length = 65535 {0}x, {1}<=id<={2}", Length65535, IdLMin, IdLMin == UInt32.MaxValue ? UInt32.MaxValue : IdLMax));
                            if (SumIdHits > 0)
                                sb.AppendLine(string.Format("SUM {0}x , {1}<=id<={2}", SumIdHits, IdSMin, IdSMin == UInt32.MaxValue ? UInt32.MaxValue : IdSMax));
                            if (Sum > 0)
                                sb.AppendLine(string.Format("SUM {0}x", Sum));
                            if (Length > 0)
                                sb.AppendLine(string.Format("Length {0}x", Length));
                            if (Time0 > 0)
                                sb.AppendLine(string.Format("Time=0x00 {0}x", Time0));
                            if (TimeF > 0)
                                sb.AppendLine(string.Format("Time=0xFF {0}x", TimeF));
                            if (Time2000 > 0)
                                sb.AppendLine(string.Format("Time<2000 {0}x", Time2000));
                            if (Time2100 > 0)
                                sb.AppendLine(string.Format("Time>2100 {0}x", Time2100));
                            log.Debug(sb.ToString());
                        }
                    }
                }
                /// <summary>
                /// Counts set bits in Data[0], Data[1] and Data[2] only, through the NumberOfOnes
                /// lookup; pocet_testovanych_bitu is not read.
                /// </summary>
                private static int BitCount(byte[] Data, int pocet_testovanych_bitu)
                {
                    // vrati pocet bitu == 1
                    int byte_ale = QUADETOR.Types.QUADETORConvert.NumberOfOnes[Data[0]];
                    int byte_bho = QUADETOR.Types.QUADETORConvert.NumberOfOnes[Data[1]];
                    int byte_ber = QUADETOR.Types.QUADETORConvert.NumberOfOnes[Data[2]];
                    return byte_ale + byte_bho + byte_ber;
                }
                /// <summary>
                /// XORs the freshly computed ECC with the stored 3-byte ECC into rollup. Exactly 12
                /// set bits in the 24-bit result is treated as one flipped data bit, whose position
                /// is read from the XOR itself. Exactly one set bit means only the stored ECC bytes
                /// differ.
                /// </summary>
                private static int ecc_check(byte[] data, int startA, byte[] stored_ecc, int startB, byte[] new_ecc, int startC)
                {
                    byte[] rollup = new byte[3];
                    rollup[0] = (byte)(new_ecc[startC + 0] ^ stored_ecc[startB + 0]);
                    rollup[1] = (byte)(new_ecc[startC + 1] ^ stored_ecc[startB + 1]);
                    rollup[2] = (byte)(new_ecc[startC + 2] ^ stored_ecc[startB + 2]);

                    if (rollup[0] == 0 && rollup[1] == 0 && rollup[2] == 0)
                        return 0;
                    // vrati 0, kdyz byty jsou stejne, 1 pokud je chybny bit a je upraven
                    // vrati -1 pokud je v bytech vice chyb, opravit ho nelze
                    // vrati 2 pokud je problem v ECC bytech, ty upravi
                    int count;
                    count = BitCount(rollup, 24);
                    if (count == 12)
                    {
                        int byte_offset, bit;
                        // Bits 3, 5 and 7 of rollup[2] give the bit number, and the odd-position
                        // bits of rollup[0] and rollup[1] plus bit 1 of rollup[2] give a 9-bit
                        // byte offset, 0 to 511, inside the 512-byte block at startA. Example:
                        // bits 3 and 5 of rollup[2] set with bit 7 clear gives bit 3, so mask 0x08
                        // is flipped.
                        bit = (((rollup[2] >> 3) & 1) << 0) |
                          (((rollup[2] >> 5) & 1) << 1) |
                          (((rollup[2] >> 7) & 1) << 2);
                        byte_offset =
                          (((rollup[0] >> 1) & 1) << 0) |
                          (((rollup[0] >> 3) & 1) << 1) |
                          (((rollup[0] >> 5) & 1) << 2) |
                          (((rollup[0] >> 7) & 1) << 3) |
                          (((rollup[1] >> 1) & 1) << 4) |
                          (((rollup[1] >> 3) & 1) << 5) |
                          (((rollup[1] >> 5) & 1) << 6) |
                          (((rollup[1] >> 7) & 1) << 7) |
                          (((rollup[2] >> 1) & 1) << 8);
                        // The flip writes into data, so the caller's buffer is corrected in place.
                        data[byte_offset + startA] ^= (byte)(1 << bit);
                        return 1;
                    }
                    else if (count == 1)
                    {   // data je v poradku, jen nektery z ECC bytu asi uzal sumu
                        // opravi stored_ECC, vrati 2
                        stored_ecc[startB + 0] = new_ecc[startC + 0];
                        stored_ecc[startB + 1] = new_ecc[startC + 1];
                        stored_ecc[startB + 2] = new_ecc[startC + 2];
                        return 2;
                    }
                    else
                        return -1;
                }
                /// <summary>
                /// Computes a 3-byte ECC over 512 bytes of data_buf from start, moving
                /// data_buf.counter there so the reads advance it by 512. Each of 16 rows reads
                /// eight u32 words: l1 collects the row's XOR, and lo, l2 and l4 collect the words
                /// whose position in the row has bit 0, 1 or 2 set. l16 collects every row's l1.
                /// </summary>
                private static void ecc_gen(ByteArray data_buf, int start, byte[] ecc_buf, int starte)
                {
                    data_buf.counter = start;
                    UInt32 l;
                    uint i;
                    uint n = 0, i4 = 0, i16;
                    uint lp = 0;
                    uint l1, l2 = 0, l4 = 0, lo = 0, l16 = 0;
                    for (i = 0; i < 16; ++i)
                    {
                        /* read 32 bytes and accumulate the ecc */
                        l1 = data_buf.read_u32();
                        l = data_buf.read_u32(); l1 ^= l; lo ^= l;
                        l = data_buf.read_u32(); l1 ^= l; l2 ^= l;
                        l = data_buf.read_u32(); l1 ^= l; l2 ^= l; lo ^= l;
                        l = data_buf.read_u32(); l1 ^= l; l4 ^= l;
                        l = data_buf.read_u32(); l1 ^= l; lo ^= l; l4 ^= l;
                        l = data_buf.read_u32(); l1 ^= l; l2 ^= l; l4 ^= l;
                        l = data_buf.read_u32(); l1 ^= l; lo ^= l; l2 ^= l; l4 ^= l;
                        l16 ^= l1; l = l1 >> 16 ^ l1; l = (l >> 0x8) ^ l; l = (l >> 0x4) ^ l; l = (((l >> 0x2) ^ l) & 0x3);
                        // The folding above leaves l at 1 or 2 exactly when l1 has odd bit parity;
                        // such a row XORs its row number into i4 and toggles n.
                        if ((l == 1) || (l == 2))
                        {
                            i4 ^= (i);
                            n ^= 1;
                        }
                    }
                    // Each accumulator is folded into a single parity bit placed at a fixed
                    // position of lp; the row-number bits of i4 then go to bits 11 to 14. After
                    // that, bits are spread by an n-dependent shift, and lp is inverted and
                    // written low byte first at ecc_buf[starte].
                    l = l4 >> 16 ^ (l4); l = (l << 8) ^ (l); l = (l >> 4) ^ (l); l = (l >> 2) ^ (l); i16 = (l << 1) ^ (l); i16 &= 0x200; lp |= i16;
                    l = l2 >> 16 ^ (l2); l = (l >> 8) ^ (l); l = (l << 4) ^ (l); l = (l << 2) ^ (l); i16 = (l << 1) ^ (l); i16 &= 0x80; lp |= i16;
                    l = lo >> 16 ^ (lo); l = (l >> 8) ^ (l); l = (l << 4) ^ (l); l = (l >> 2) ^ (l); i16 = (l << 1) ^ (l); i16 &= 0x20; lp |= i16;
                    l = (l16 & 0xFFFF0000) >> 16; l = (l >> 8) ^ (l); l = (l >> 4) ^ (l); l = (l << 2) ^ (l); i16 = (l << 1) ^ (l); i16 &= 0x08; lp |= i16;
                    l = l16 & 0xFF00FF00; l = ((l >> 16) ^ (l)) >> 8; l = (l >> 4) ^ (l); l = (l >> 2) ^ (l); i16 = (l << 1) ^ (l); i16 &= 0x02; lp |= i16;
                    l = l16 & 0xF0F0F0F0; l = (l << 16) ^ (l); l = (l >> 8) ^ (l); l = (l << 2) ^ (l); i16 = (l << 1) ^ (l); i16 &= 0x800000; lp |= i16;
                    l = l16 & 0xCCCCCCCC; l = (l << 16) ^ (l); l = (l >> 8) ^ (l); l = (l << 4) ^ (l); l >>= 2; i16 = (l << 1) ^ (l); i16 &= 0x200000; lp |= i16;
                    l = l16 & 0xAAAAAAAA; l = (l << 16) ^ (l); l = (l >> 8) ^ (l); l = (l >> 4) ^ (l); l = (l << 2) ^ (l); i16 = l; i16 &= 0x080000; lp |= i16;
                    lp |= (i4 & 1) << 11;
                    lp |= (i4 & 2) << 12;
                    lp |= (i4 & 4) << 13;
                    lp |= (i4 & 8) << 14;
                    if (n != 0)
                        lp |= (lp ^ 0xAAAAAA) >> 1;
                    else
                        lp |= (lp) >> 1;
                    lp = ~lp;
                    ecc_buf[starte + 2] = (byte)(lp >> 16);
                    ecc_buf[starte + 1] = (byte)(lp >> 8);
                    ecc_buf[starte + 0] = (byte)(lp);
                }
                /// <summary>
                /// Fills a record's ECC fields in place. It zeroes bytes 2 and 3, where Check reads
                /// the stored sum, zero-pads from len to the next multiple of 512, and writes one
                /// 3-byte ECC per 512-byte block at offset 8 + 3 * i. Example: len 700 gives
                /// align_len 324, padding to 1024, which is two blocks. It returns early for len
                /// below 12 or for buffers too small for the padding or for ecnt blocks.
                /// </summary>
                private static void _ArchiveEcc(ByteArray ba, int len, int ecnt)
                {
                    if (len < 12)
                        return;
                    var data = ba.bytes;
                    data[2] = data[3] = 0;
                    int align_len;
                    align_len = (0x200 - len % 0x200) % 0x200;
                    if (data.Length < len + align_len)
                        return;
                    for (int i = 0; i < align_len; i++)
                        data[len + i] = 0;
                    if (data.Length < 0x200 * ecnt)
                        return;
                    for (int i = 0; i < ecnt; i++)
                    {
                        ecc_gen(ba, 0x200 * i, data, 8 + 3 * i);
                    }
                }
                /// <summary>
                /// Verifies a version-4 record's ECC. The record is appended into a buffer sized
                /// past a 512 multiple; 700 bytes gives (1 + 1) * 512 + 20 = 1044. The ecnt * 3
                /// stored ECC bytes at offset 8 are saved and zeroed, ECC is regenerated with
                /// _ArchiveEcc, and the blocks are compared one by one. Any non-zero ecc_check
                /// result, including a corrected bit or replaced ECC, returns false, as do a len
                /// below 12 and any exception, which is logged.
                /// </summary>
                public static bool CheckEcc(ByteArray baa, int len, int ecnt)
                {
                    try
                    {   
                        if (len < 12)
                            return false;
                        ByteArray l_baa = new ByteArray((baa.bytes.Length / 512 + 1) * 512 + 20);// aligment
                        l_baa.append_ByteArray(baa);

                        byte[] data = l_baa.bytes;
                        l_baa.counter = 0;

                        // The 100-byte stored_ecc holds at most 33 blocks' ECC; a larger ecnt
                        // throws in Array.Copy, which is caught and returns false.
                        byte[] stored_ecc = new byte[100];

                        Array.Copy(data, 8, stored_ecc, 0, ecnt * 3);          //R uloz stare ECC hodnoty, editovane
                        for (int i = 0; i < ecnt*3; i++)//R   puvodni data obsahuji dobre ECC, v jejich vypoctu byly nuly
                            data[i + 8] = 0;
                        _ArchiveEcc(l_baa, len, ecnt);
                        for (int i = 0; i < ecnt; i++)
                        {
                            if (data.Length < 0x200 * i)
                                return false;
                            int res = ecc_check(data, 0x200 * i, stored_ecc, i * 3, data, 8 + 3 * i);
                            if (res != 0)
                                return false;
                        }
                        return true;
                    }
                    catch(Exception ex)
                    {
                        Zapamatuj.LogException(ex);
                    }
                    return false;
                }
                /// <summary>
                /// Builds a 16-bit checksum. It sums u32 words from offset 4, then any leftover
                /// bytes, folds the upper 16 bits of the 32-bit sum onto the lower, and adds bytes
                /// 0 and 1; bytes 2 and 3, which hold the stored sum, are excluded. Example: 13
                /// bytes give two words (offsets 4 to 11) and one byte (offset 12). It returns 0
                /// for buffers under 12 bytes and leaves counter at 0 so the caller's header read
                /// starts at the beginning.
                /// </summary>
                public static ushort GetSum(ByteArray ba)
                {
                    if (ba.bytes.Length < 12)
                        return 0;
                    ba.counter = 4;
                    int l = ba.bytes.Length - 4;
                    UInt32 check = 0;
                    int l2 = l / 4;
                    for (int i = 0; i < l2; i++)
                        check += ba.read_u32();
                    l -= (l2 * 4);
                    for (int i = 0; i < l; i++)
                        check += ba.read_u8();
                    UInt16 check2 = (UInt16)((UInt16)check + (UInt16)(check >> 16));
                    ba.counter = 0;
                    UInt16 ret = (UInt16)(check2 + ba.read_u8() + ba.read_u8());
                    ba.counter = 0;
                    return ret;
                }
                /// <summary>
                /// Validates one raw record and, on success, sets sr to its index and decoded time.
                /// Reason codes: 10 for a null buffer, 16 for length 65535, an ECC failure or a
                /// rejected sum mismatch, 15 for a buffer size other than the stored length, 11 for
                /// a zero time, 12 for an all-ones time, and 13 or 14 for times below or above the
                /// two DateTime bounds. Exceptions are logged and return false without setting
                /// reason.
                /// </summary>
                public static bool Check(ByteArray ba, int index, ref SortedRec sr, int ArchiveVersion, int EccPb, ref int reason, EArchiveType AT, SortedRec.CheckStats s)
                {
                    if (ba == null)
                        { reason = 10; return false; }
                    ba.counter = 0;

                    try
                    {
                        int len = 0;
                        ulong mili = 0;
                        UInt16 sum = 0;
                        UInt16 sum2 = 0;
                        // All header fields are read big-endian. Version 0 reads the length and
                        // then the time; version 1 adds the stored sum after the length; version 2
                        // also skips a reserved u32; version 3 also skips EccPb ECC bytes before
                        // the time; version 4 is laid out like 3 but keeps the u32 for the
                        // statistics.
                        if (ArchiveVersion == 0)
                        {
                            len = ba.read_u16_BE();
                            mili = ba.read_u64_BE();
                        }
                        if (ArchiveVersion == 1)
                        {
                            sum = GetSum(ba);
                            len = ba.read_u16_BE();
                            sum2 = ba.read_u16_BE();
                            mili = ba.read_u64_BE();
                        }
                        if (ArchiveVersion == 2)
                        {
                            sum = GetSum(ba);
                            len = ba.read_u16_BE();
                            sum2 = ba.read_u16_BE();
                            //skip reserved
                            ba.read_u32_BE();
                            mili = ba.read_u64_BE();
                        }
                        if (ArchiveVersion == 3)
                        {
                            sum = GetSum(ba);
                            len = ba.read_u16_BE();
                            sum2 = ba.read_u16_BE();
                            //skip reserved
                            ba.read_u32_BE();
                            ba.counter += EccPb;
                            mili = ba.read_u64_BE();
                        }
                        if (ArchiveVersion == 4)
                        {
                            sum = GetSum(ba);
                            len = ba.read_u16_BE();
                            sum2 = ba.read_u16_BE();
                            UInt32 l2 = ba.read_u32_BE();
                            ba.counter += EccPb;
                            mili = ba.read_u64_BE();
                            // Length-65535 records are rejected before the ECC check, with the u32
                            // field counted through AddLen.
                            if (len == 65535)
                            {
                                if(s != null)
                                    s.AddLen(l2);
                                reason = 16;
                                return false;
                            }
                            if (!CheckEcc(ba, len, EccPb / 3))
                            {
                                if(s != null)
                                    s.AddSUM(l2);
                                reason = 16;
                                return false;
                            }
                        }
                        // A sum mismatch is always counted, but for archive type (EArchiveType)11
                        // the record is still accepted with OK false. Version 0 never reads sums,
                        // so both stay 0 and match.
                        if (sum != sum2)
                        {
                            if (s != null) s.Sum++;
                            if (AT != (EArchiveType)11)
                            { reason = 16; return false; }
                        }
                        // The stored length must equal the received buffer size exactly.
                        if (ba.bytes.Length != len)
                            {if(s != null)s.Length++;reason = 15; return false;}
                        if (mili == 0)
                            {if (s != null)s.Time0++;reason = 11; return false;}
                        if (mili == UInt64.MaxValue)
                            { if (s != null) s.TimeF++; reason = 12; return false;}
                        // Only after the length check is the millisecond value converted to a
                        // DateTime and range-checked.
                        DateTime t = QUADETOR.Types.QUADETORTime.milisecondsToTime(mili);
                        if (t < new DateTime(2000, 1, 1))
                            { if (s != null) s.Time2000++; reason = 13; return false;}
                        if (t > new DateTime(2100, 1, 1))
                            { if (s != null) s.Time2100++; reason = 14; return false;}

                        sr = new SortedRec(index, t, sum == sum2);
                    }
                    catch (Exception ex)
                    {
                        Zapamatuj.LogException(ex);
                        return false;
                    }

                    return true;                    
                }
                /// <summary>
                /// The two-argument constructor marks the record OK; both leave TimeNs at 0.
                /// </summary>
                SortedRec(int index, DateTime Time)
                {
                    this.index = index;
                    this.Time = Time;
                    OK = true;
                    TimeNs = 0;
                }
                SortedRec(int index, DateTime Time, bool OK)
                {
                    this.index = index;
                    this.Time = Time;
                    this.OK = OK;
                    TimeNs = 0;
                }
                /// <summary>
                /// Because SortedRec is a struct, callers that hold a copy, such as a list element
                /// read through the indexer, must keep the returned value to retain the new TimeNs.
                /// </summary>
                public SortedRec SetTimeNs(ulong Ns)
                {
                    TimeNs = Ns;
                    return this;
                }
                public int CompareTo(object o)
                {
                    return DateTime.Compare(Time, ((SortedRec)o).Time);
                }
                public override string ToString()
                {
                    return index.ToString() + "/" + Time.ToString("yyyy.MM.dd HH':'mm':'ss.fff");
                }
            }

            
            /// <summary>
            /// Holds the records and a backing stream for one archive being stored. Close closes
            /// the stream, deletes its file when it is a FileStream, logs any exception, and nulls
            /// the stream, so later calls after a successful close do nothing.
            /// </summary>
            public class StoreList
            {
                public ArchiveProcessor Processor;
                public int Archive;
                public List<SortedRec> Records;
                public System.IO.Stream stream;
                public int Len;
                public void Close()
                {
                    try
                    {
                        if (stream != null)
                        {
                            stream.Close();
                            if (stream is System.IO.FileStream)
                                System.IO.File.Delete((stream as System.IO.FileStream).Name);
                            stream = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                    }

                }
            }

            public partial class StoreClass
            {
                DownloadManager downloadManager;
                DeviceManager devM;
                ServiceBll service2;
                EnvisBusiness businessLayer;
                IEnvisFacade envisFacade;
                public CDownloadItem AllArchivesItem;
                CDownloadItem DownloadItems;
                BackgroundWorker Worker;
                Session BwSession;
                public SREST srest;

                public List<StoreList> list = new List<StoreList>();
                SmpIdentifyDB identDB;
                public SmpMeasNameDB mName;
                /// <summary>
                /// Caches the managers, session and worker from the download manager.
                /// AllArchivesItem is the item with archive number -1, and it stays null when the
                /// manager has no download item.
                /// </summary>
                public StoreClass(DownloadManager dowMan)
                {
                    this.downloadManager = dowMan;
                    this.devM = dowMan.devM;
                    this.service2 = dowMan.devM.ServiceBll as ServiceBll;
                    this.Worker = dowMan.bw;
                    this.BwSession = dowMan.session;
                    this.businessLayer = devM.envisBusiness as EnvisBusiness;
                    this.envisFacade = devM.envisFacade as IEnvisFacade;
                    this.DownloadItems = dowMan.downloadItem;
                    if (DownloadItems != null)
                        this.AllArchivesItem = DownloadItems.GetItemByArchNumber(-1);
                }

                public bool Prepare()
                {
                    return PrepareDownload();
                }
                public static ExportFileUniDelegate ExportFileUniD;
                /// <summary>
                /// Builds an SmpIdentifyDB in the download session from the identified device's
                /// fields plus the device's archive numbers. It then clones the measurement name
                /// from RecPath into that session, keeps the original identification's objekt, and
                /// attaches the new identification.
                /// </summary>
                public bool Prepare(SmpIdentify ident)
                {
                    identDB = new SmpIdentifyDB(downloadManager.session);
                    identDB.Identifycation = ident.Identifycation;
                    identDB.DeviceNo = ident.DeviceNo;
                    identDB.DeviceAddr = ident.DeviceAddr;
                    identDB.BootloaderVersion = ident.BootloaderVersion;
                    identDB.HardwareVersion = ident.HardwareVersion;
                    identDB.SoftwareModules = ident.SoftwareModules;
                    identDB.SoftwareVersion = ident.SoftwareVersion;
                    identDB.Archives = devM.aList.GetAllnum();
                    mName = (downloadManager.RecPath as SmpMeasNameDB).Clone(downloadManager.session, true);
                    identDB.objekt = mName.identifyDB.objekt;
                    mName.identifyDB = identDB;
                    try
                    {
                        // Only for the DEVICE destination is the record saved with its parents,
                        // MName_ID set and the device URL recorded. Exceptions here are logged and
                        // swallowed.
                        if (downloadManager.DestStahovani == EDestinationStahovani.DEVICE)
                            {
                            mName = (devM.envisBusiness as EnvisBusiness).AddRecordAndParents(mName);
                            downloadManager.MName_ID = mName.Id;
                            (devM.envisBusiness as EnvisBusiness).addDeviceUrl(devM.deviceUrl.UrlString, mName.identifyDB);
                        }
                    }
                    catch(Exception ex)
                    { QUADETOR.Lib.Zapamatuj.LogException(ex); }
                    // The result is false only when mName ends up null, for example when
                    // AddRecordAndParents returns null.
                    if (mName == null)
                        return false;

                    return true;
                }
            }
        }
    }//serice bll
}
