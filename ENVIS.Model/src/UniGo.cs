/*
 * Reassembles device waveform records into rows of per-channel sample data. UniGo's constructor
 * reads channel masks and sizing values from the configuration, allocates one buffer per enabled
 * channel, and builds utd to describe the output row. Add parses one received part and reads the
 * header for the given archive version. It then either buffers the part in Data until every
 * enabled channel has all Div parts and returns one combined row, or hands it to FixedData, which
 * gathers parts per channel and writes rows itself through uap.AddRow. FixedData keeps its block
 * state (st, lt, buffers, counters) between calls and relies on parts arriving grouped by record
 * time.
 */
using System;
using System.Collections.Generic;
using QUADETOR.Structures;
using QUADETOR.Lib.DT;
using QUADETOR;

namespace ENVIS.Model
{
    public class UniGo
    {
        //==================================================================
        //==================================================================

        public class CStats
        {
            /// <summary>
            /// One sample of CStats: num as passed, with ts and n as offsets from the first sample
            /// accepted on channel 0.
            /// </summary>
            public class CItem
            {
                public int num;
                public TimeSpan ts;
                public ulong n;
                public override string ToString()
                {
                    // n is shown divided by one million with integer division, so 2,500,000 prints
                    // as 2.
                    return string.Format("{0}: t={1} n={2}", num, ts.TotalMilliseconds,n/1000000ul);
                }
            }

            /// <summary>
            /// fn and ft hold the counter and time of the first accepted sample. fn == 0 means
            /// nothing has been accepted yet, so a first sample whose n is 0 leaves the base unset
            /// and the next sample becomes the base.
            /// </summary>
            public ulong fn;
            public DateTime ft = DateTime.MinValue;
            public List<CItem> list = new List<CItem>();
            public void Add(int ch, int num, DateTime t, ulong n, bool last)
            {
                // Only channel 0 is recorded; other channels return without change.
                if (ch != 0) return;

                if (fn == 0)
                {
                    fn = n;
                    ft = t;
                }
                
                CItem i = new CItem();
                i.num = num;
                i.ts = t - ft;
                // Unsigned subtraction: an n smaller than fn wraps around instead of going
                // negative.
                i.n = n-fn;
                list.Add(i);
            }
        }

        CStats stats = new CStats();

        /// <summary>
        /// Data[i] holds lenData bytes for enabled channel i, and isData[i] has one flag per Div
        /// part. Both stay null for disabled channels.
        /// </summary>
        private Byte[][] Data;
        private Boolean[][] isData;
        /// <summary>
        /// Bytes per channel in one output row, four bytes per sample; lenDataDiv is the size in
        /// bytes of one received part.
        /// </summary>
        public int lenData;
        public int lenDataDiv;
        private int Div;
        /// <summary>
        /// Sum of lenData over all enabled channels, used to size output rows.
        /// </summary>
        public int totalLen;
        private UInt16 Spp;
        public float sps;
        public UniTypeDescription utd;
        public bool isFlags = false;
        public bool isFlow = false;
        public bool isTimeNs = false;

        /// <summary>
        /// True when the configuration's Sir value is nonzero; Add then routes parts to
        /// FixedData.AddDataPart.
        /// </summary>
        public bool isFixed=false;

        /// <summary>
        /// Collects parts for the fixed and TimeNs modes into one large buffer per channel, writes
        /// finished rows itself through uap, and tracks download counters as it goes.
        /// </summary>
        public class FixedData
        {
            public int len;
            public float sps;
            public int Div;
            public UniGo ugo;
            /// <summary>
            /// Per-channel store of up to one million 4-byte samples. len is the byte count filled
            /// so far, and NumCnt is the number of parts added for the current record time.
            /// </summary>
            public class Cbuffer
            {
                public Byte[] d;
                public int ch;
                public int len = 0;
                public byte NumCnt;
                public Cbuffer(int ch) { this.ch = ch; Init(); }
                /// <summary>
                /// Refills the whole buffer with the same 4-byte fill pattern on every reset, so
                /// any slot not written by a part keeps that pattern. AddDataPart also stops
                /// copying a part at this pattern.
                /// </summary>
                public void Init() 
                { 
                    this.len = 0; 
                    NumCnt = 0;
                    int sampleCount = 1000000;
                    d = new byte[4 * sampleCount];
                    for (int i=0; i < sampleCount; i++)
                    {
                        d[i * 4] = 127;
                        d[i * 4 + 1] = 255;
                        d[i * 4 + 2] = 255;
                        d[i * 4 + 3] = 255;
                    }
                }
            }
            private List<Cbuffer> list = new List<Cbuffer>();
            /// <summary>
            /// Receives every row through AddRow; it must be non-null before the first flush.
            /// </summary>
            public UniAppender uap;
            /// <summary>
            /// st is the record time that opened the current block (MinValue when no block is
            /// open). lt is the time of the last stored part, and tu is the second timestamp
            /// captured together with st and written into each row.
            /// </summary>
            public DateTime st = DateTime.MinValue;
            public DateTime lt = DateTime.MinValue;
            public DateTime tu = DateTime.MinValue;
            /// <summary>
            /// Stores sizing values and the owning UniGo, and drops all channel buffers; AddCh must
            /// then be called for each enabled channel.
            /// </summary>
            public void Init(float sps, int len, int Div, UniGo ugo)
            {
                this.sps = sps; 
                this.len = len;
                this.Div = Div;
                uap = uap;
                this.ugo = ugo;
                list.Clear();
            }
            public void AddCh(int ch)
            {
                list.Add(new Cbuffer(ch));
            }
            /// <summary>
            /// Each flush adds cntA, the number of parts UniGo.Add has received since the previous
            /// flush, to these counters according to the AddRow result.
            /// </summary>
            public int ArchiveDownloaded;
            public int ArchiveCnt;
            public int BadDownload;
            public int dArchiveCnt;
            public int cntA = 0;
            /// <summary>
            /// TimeNs mode: ft is the base time of a run of rows, ftticks is the ticks elapsed from
            /// it, stn is the nanosecond time of the current block's start, and tnNext is the
            /// nanosecond time the next block is expected at.
            /// </summary>
            public DateTime ft = DateTime.MinValue;
            public ulong stn;

            public long ftticks = 0;

            public ulong tnNext = 0;
            /// <summary>
            /// Freq, TimeNs value, flags, flow and Skip of the most recent part; a flush writes
            /// these into the row of the block it closes.
            /// </summary>
            public ulong lTns = 0;
            public float lFreq = 0;
            public uint lFlags = 0;
            public ulong lFlow = 0;
            public Int32 lSkip = 0;
            /// <summary>
            /// Parts with a record time earlier than wt are ignored by AddDataPart2.
            /// </summary>
            public DateTime wt = DateTime.MinValue;
            /// <summary>
            /// Fixed mode: appends each channel's part to its buffer while record times stay close.
            /// When a block must end, it cuts the collected samples into rows of lenData bytes per
            /// channel, sends them to uap, then opens a new block with the current part.
            /// </summary>
            public void AddDataPart(int ch, Byte[] d, DateTime t, DateTime ntu, Byte Num, Int32 Skip, Boolean bLast)
            {
                // A block can only start with part 0; later parts arriving with no open block are
                // dropped.
                if (st==DateTime.MinValue && Num!=0) return;
                Cbuffer cbr = null;
                for (int i=0; i < list.Count; i++){
                    if (list[i].ch == ch)
                    {
                        cbr = list[i];
                        break;
                    }
                }
                // Channels not added with AddCh are ignored.
                if (cbr == null) return;
                int TNum = -1;
                // On a new record time, the longest buffer among channels that received all Div
                // parts of the previous record sets the common length of every buffer. Channels
                // with short or missing parts are thereby padded and all channels stay aligned;
                // for example, complete channels at 40000 and 39800 bytes set every buffer to
                // 40000. TNum stays -1 when the time is unchanged.
                if (lt!=t)
                {
                    TNum = 0;
                    foreach (Cbuffer j in list)
                    {
                        if (j.NumCnt == Div && j.len>TNum)
                        {
                            TNum = j.len;
                        }
                    }
                    if (TNum != 0)
                    {
                        foreach (Cbuffer j in list)
                        {
                            j.len = TNum;
                        }
                    }
                   
                    foreach (Cbuffer j in list)
                    {
                        j.NumCnt = 0;
                    }
                }
                // Flush when a block is open and one of these holds: the device reported a skip,
                // no channel completed the previous record (TNum == 0), the buffers are within
                // 10000 bytes of full, or more than 300 ms passed since the last part.
                if (st!=DateTime.MinValue && (Skip!=0 || TNum==0 || TNum > cbr.d.Length-10000 || (t-lt).TotalMilliseconds>300))
                {
                    int len = cbr.len;
                    // The length is rounded up to whole rows, and the tail of the last row comes
                    // from the fill pattern. Example: lenData 10240 and len 25000 give 30720
                    // bytes, which is three rows.
                    if (len % ugo.lenData != 0)
                    {
                        len = (len + ugo.lenData) - (len % ugo.lenData);
                    }
                    int rowCount = len / ugo.lenData;

                    int Err = 0;

                    DateTime otu = st;

                    for (int i = 0; i < rowCount; i++)
                    {

                        // Row i starts i*lenData/4 samples after st. Example: lenData 10240 (2560
                        // samples) at sps 12800 gives steps of 200 ms.
                        otu = st.AddMilliseconds((1000 * (i * ugo.lenData / 4)) / ugo.sps);

                        // The 24-byte header holds two 8-byte times, Spp, sample rate and skip,
                        // followed by the optional fields in utd order. Here skip, flags, flow and
                        // TimeNs are all written as zero.
                        int ls = 24;
                        if (ugo.isFlags) ls += 4;
                        if (ugo.isFlow) ls += 8;
                        if (ugo.isTimeNs) ls += 8;
                        ByteArray ba = new ByteArray(ugo.totalLen + ls);
                        ba.append_DateTime_BE(otu);
                        ba.append_DateTime_BE(tu);
                        ba.append_u16_BE(ugo.Spp);
                        ba.append_float_BE(ugo.sps);
                        ba.append_u16_BE(0);
                        if (ugo.isFlags) ba.append_u32_BE(0);
                        if (ugo.isFlow) ba.append_u64_BE(0);
                        if (ugo.isTimeNs) ba.append_u64_BE(0);
                        for (int x = 0; x < list.Count; x++)
                        {
                            byte[] bb = new byte[ugo.lenData];
                            Array.Copy(list[x].d, i * ugo.lenData, bb, 0, ugo.lenData);
                            ba.append_Bytes(bb);
                        }

                        // Err is overwritten for each row, so the counters below reflect only the
                        // last row's AddRow result.
                        Boolean ar;
                        if (uap.AddRow(ba, out ar))
                        {
                            Err = 0;
                        }
                        else
                        {
                            if (ar)
                            {
                                Err = 1;
                            } else
                            {
                                Err = 2;
                            }

                        }
                    }
                    // Err 0 counts the parts as downloaded, 1 (AddRow failed with ar set) also
                    // counts them as archived, and 2 counts them as bad.
                    if (Err==0)
                    {
                        ArchiveDownloaded += cntA;
                    }
                    if (Err == 1)
                    {
                        ArchiveDownloaded += cntA;
                        ArchiveCnt += cntA;
                    }
                    if (Err == 2)
                    {
                        BadDownload += cntA;
                        dArchiveCnt += cntA;
                    }
                    cntA = 0;

                    // Refill all buffers and close the block, then call again with the current
                    // part so it opens the next block. Skip 0 and bLast false keep that call from
                    // flushing or recursing again, and the part is dropped there if it is not part
                    // 0.
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].Init();
                    }
                    st = DateTime.MinValue;
                    AddDataPart(ch, d, t, ntu, Num,0,false);
                    return;
                } 
                else
                {
                    lt = t;

                    // The first part of a block fixes st and tu.
                    if (st==DateTime.MinValue)
                    {
                        st = t;
                        tu = ntu;
                    }

                    // Counts only the samples before the first fill pattern in d, so a part padded
                    // with the pattern adds fewer bytes.
                    int le = 0;
                    int cnt = d.Length / 4;
                    for (int i = 0; i < cnt; i++)
                    {
                        if (d[i * 4] == 0x7f && d[i * 4 + 1] == 0xff && d[i * 4 + 2] == 0xff && d[i * 4 + 3] == 0xff)
                        {
                            break;
                        } else
                        {
                            le += 4;
                        }
                    }



                    Array.Copy(d, 0, cbr.d, cbr.len, le);
                    cbr.len += le;
                    cbr.NumCnt++;
                }

                // A last part forces the block out: the repeated call's time is 400 ms after lt,
                // which exceeds the 300 ms gap limit. Its Num of 1 then makes the follow-up call
                // return without storing the part again.
                if (bLast)
                {
                    AddDataPart(ch, d, t.AddMilliseconds(400), ntu, 1,0,false);
                }
            }

            /// <summary>
            /// TimeNs mode: collects all parts of one record time into the channel buffers. When a
            /// new record time arrives, it writes the previous record as a single row whose time
            /// comes from a running tick count rather than from the part.
            /// </summary>
            public void AddDataPart2(int ch, Byte[] d, DateTime t, UInt64 tns, DateTime ntu, Byte Num, Int32 Skip, Boolean bLast, float Freq, uint flags, ulong flow)
            {
                if (st == DateTime.MinValue && Num != 0) return;

     
                // Parts older than wt, which is set after a large timing gap, are discarded.
                if (t < wt) return;

                Cbuffer cbr = null;
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].ch == ch)
                    {
                        cbr = list[i];
                        break;
                    }
                }
                if (cbr == null) return;
                // A new record time closes the open block.
                if (st != DateTime.MinValue && lt != t)
                {
                    
                    int Err = 0;

                    DateTime t2 = st;
                    UInt16 lSkip1 = 0;

                    // e is this part's nanosecond time minus the predicted tnNext, divided by one
                    // million; a value above 100 restarts the time base below.
                    long e = ((long)tns - (long)tnNext)/1000000;

                    // The time base restarts at st when none exists or the previous block reported
                    // a skip. Otherwise row times continue from ft by the accumulated ticks plus
                    // 500 ticks.
                    if (ft == DateTime.MinValue || lSkip!=0)
                    {
                        ft = st;
                        ftticks = 0;
                    } else
                    {
                        t2 = ft.AddTicks(ftticks + 500);
                    }


                    // Header values come from the block being closed (the l* fields), not from the
                    // part that triggered the flush.
                    lSkip1=(UInt16)lSkip;

                    int ls = 24;
                    if (ugo.isFlags) ls += 4;
                    if (ugo.isFlow) ls += 8;
                    if (ugo.isTimeNs) ls += 8;
                    ByteArray ba = new ByteArray(ugo.totalLen + ls);
                    ba.append_DateTime_BE(t2);
                    ba.append_DateTime_BE(tu);
                    ba.append_u16_BE(ugo.Spp);
                    ba.append_float_BE(lFreq);
                    ba.append_u16_BE(lSkip1);
                    if (ugo.isFlags) ba.append_u32_BE(lFlags);
                    if (ugo.isFlow) ba.append_u64_BE(lFlow);
                    if (ugo.isTimeNs) ba.append_u64_BE(lTns);
                    for (int x = 0; x < list.Count; x++)
                    {
                        byte[] bb = new byte[ugo.lenData];
                        // Only the first lenData bytes of each buffer go into the row.
                        Array.Copy(list[x].d, 0, bb, 0, ugo.lenData);
                        ba.append_Bytes(bb);
                    }

                    Boolean ar;
                    if (uap.AddRow(ba, out ar))
                    {
                        Err = 0;
                    }
                    else
                    { 
                        if (ar)
                        {
                            Err = 1;
                        } else
                        {
                            Err = 2;
                        }
                    }

                   
                    if (Err == 0)
                    {
                        ArchiveDownloaded += cntA;
                    }
                    if (Err == 1)
                    {
                        ArchiveDownloaded += cntA;
                        ArchiveCnt += cntA;
                    }
                    if (Err == 2)
                    {
                        BadDownload += cntA;
                        dArchiveCnt += cntA;
                    }
                    cntA = 0;


                    // d1 is the block's duration in ticks: lenData/4 samples at the current Freq.
                    // Example: 2560 samples at 12800 give 0.2 s, or 2,000,000 ticks, and tnNext
                    // becomes stn plus 200,000,000 ns because one tick is 100 ns.
                    long d1 = (long)((double)(ugo.lenData / 4) / (double)Freq * 1000 *10000) ;
                    ftticks += d1;

                    tnNext = stn + (ulong)(d1 * 100);

                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].Init();
                    }
                    st = DateTime.MinValue;
                    // After a gap, wt holds back parts older than t2 and the next row restarts its
                    // time base.
                    if (e>100)
                    {
                        wt = t2;
                        ft = DateTime.MinValue;
                    }
                    // Record the current part's values, then call again so the part opens the next
                    // block; Skip passes through and bLast is false.
                    lFreq = Freq;
                    lFlow = flow;
                    lFlags = flags;
                    lTns = tns;
                    AddDataPart2(ch, d, t, tns, ntu, Num,Skip, false, Freq, flags, flow);
                    return;
                }
                else
                {
                    // On a new record time with no open block, leftover buffer contents are
                    // discarded.
                    if (lt != t)
                    {
                        foreach (Cbuffer i in list)
                        {
                            i.len = 0;
                            i.NumCnt = 0;
                        }
                    }

                    lt = t;
                    if (st==DateTime.MinValue)
                    {
                        st = t;
                        stn = tns;
                        tu = ntu;
                    }

                    // Unlike AddDataPart, the whole part is copied without checking for the fill
                    // pattern.
                    Array.Copy(d, 0, cbr.d, cbr.len, d.Length);
                    cbr.len += d.Length;
                    cbr.NumCnt++;
                }

                // A last part is flushed by calling again 400 ms later with Num 1. The changed
                // time closes the block, and the follow-up call inside the flush returns because
                // Num is not 0.
                if (bLast)
                {
                    lFreq = Freq;
                    lFlow = flow;
                    lFlags = flags;
                    lTns = tns;
                    lSkip = Skip;
                    AddDataPart2(ch, d, t.AddMilliseconds(400), tns,ntu, 1,0, false, Freq, flags, flow);
                } else
                {
                    lFreq = Freq;
                    lFlow = flow;
                    lFlags = flags;
                    lTns = tns;
                    lSkip = Skip;
                }
            }
        }
    
        public FixedData fd=new FixedData();
        /// <summary>
        /// Record time of the parts currently in Data; a part with a different time clears Data
        /// first.
        /// </summary>
        private DateTime cTime = DateTime.MinValue;
        public UniGo(UniversalConfigs cfg, UniTypeDescription itd) 
        {
            isFlags = false;
            isFlow = false;
            foreach (PropDesc i in itd.Props)
            {
                if (i.UserName == "Flags")
                {
                    isFlags = true;
                } else
                if (i.UserName == "Flow")
                {
                    isFlow = true;
                } else
                if (i.UserName == "TimeNs")
                {
                    isTimeNs = true;
                }
            }

            UInt16 U = cfg.GetValue<UInt16>(8, "U");
            UInt16 I = cfg.GetValue<UInt16>(8, "I");

            UInt32 ch = ((UInt32)I << 16) + U;

            Div = cfg.GetValue<Byte>(8, "Div");
            Spp = cfg.GetValue<UInt16>(8, "Spp");
            Byte Nth = cfg.GetValue<Byte>(8, "Nth");
            UInt16 Sir= cfg.GetValue<UInt16>(8, "Sir");

            sps = cfg.GetValue<float>(8, "Sps");
            Byte CType = cfg.GetValue<byte>(2, "cType", 5);
            bool is3ph = (CType == 3) || (CType == 4);

            

            // Nonzero Sir selects fixed mode: a row holds sps/5 samples per channel, rounded, and
            // a part holds Sir samples. Example: sps 12800 gives 2560 samples and lenData 10240
            // bytes.
            if (Sir!=0)
            {
                isFixed = true;
                lenData = (int)(sps / 5 + 0.5f) * 4;
                lenDataDiv = Sir * 4;
            }
            else
            {
                // Otherwise a row holds oldLen periods of Spp samples, thinned by Nth. Example:
                // Spp 256, Nth 2 and Div 4 give lenData 5120, Spp 128 and lenDataDiv 1280.
                isFixed = false;
                int oldLen = 10;
                if (Spp == 240) oldLen = 12;
                if (Spp == 96) oldLen = 12;
                lenData = (Spp * oldLen * 4) / Nth;
                Spp /= Nth;
                lenDataDiv = lenData / Div;
            }


            // utd describes the output row: header properties first, then one float array of
            // lenData/4 values per enabled channel in ascending channel order.
            utd = new UniTypeDescription();

            utd.Props.Add(new UniPropDesc(typeof(DateTime), "Time of event", "s", "Time") { BigEndian = true });
            utd.Props.Add(new UniPropDesc(typeof(UInt16), "Samples per Period", "", null) { BigEndian = true });
            utd.Props.Add(new UniPropDesc(typeof(float), "Sample Rate", "Hz", null) { BigEndian = true });
            utd.Props.Add(new UniPropDesc(typeof(UInt16), "Skip", "", null) { BigEndian = true });
            if (isFlags)
            {
                utd.Props.Add(new UniPropDesc(typeof(UInt32), "Flags", "", null) { BigEndian = true });
            }
            if (isFlow)
            {
                utd.Props.Add(new UniPropDesc(typeof(UInt64), "Flow", "", null) { BigEndian = true });
            }
            if (isTimeNs)
            {
                utd.Props.Add(new UniPropDesc(typeof(UInt64), "TimeNs", "ns", null) { BigEndian = true });
            }

            Data = new Byte[32][];
            isData = new Boolean[32][];

            totalLen = 0;

            // Channel name suffixes; with cType 3 or 4, the first three u channels are named as
            // pairs.
            string[] pref1;
            if (is3ph)
            {
                pref1 = new string[] { "12", "23", "31", "4", "5", "6", "7", "8", "9", "a", "b", "c", "d", "e", "f", "g" };
            }
            else
            {
                pref1 = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "a", "b", "c", "d", "e", "f", "g" };
            }

            fd.Init(sps, lenData,  Div,this);

            // Each set bit of the mask enables a channel: bits 0-15 become u channels and bits
            // 16-31 become i channels numbered from 1. Example: bit 17 yields i2.
            for (Int32 i = 0; i < 32; i++)
            {
                if ((ch & (1 << i)) != 0)
                {
                    fd.AddCh(i);

                    isData[i] = new Boolean[Div];
                    Data[i] = new Byte[lenData];
                    totalLen += lenData;

                    if (i < 16)
                    {
                        utd.Props.Add(new UniPropDesc(typeof(float[]), "u" + pref1[i], "V", "u", null, 1.0f, default(DataTypeEnum), 0, 0, (UInt16)(lenData / 4)) { BigEndian = true });
                    }
                    else
                    {
                        utd.Props.Add(new UniPropDesc(typeof(float[]), "i" + ((i - 15)).ToString(), "A", "i", null, 1.0f, default(DataTypeEnum), 0, 0, (UInt16)(lenData / 4)) { BigEndian = true });
                    }
                }
                else
                {
                    isData[i] = null;
                    Data[i] = null;
                }
            }

        }

        /// <summary>
        /// Clears the sample bytes and part flags of every enabled channel without reallocating.
        /// </summary>
        void Reset()
        {
            foreach (Byte[] i in Data)
            {
                if (i != null) Array.Clear(i, 0, i.Length);

            }

            foreach (Boolean[] j in isData)
            {
                if (j != null) Array.Clear(j, 0, j.Length);
            }
        }

        /// <summary>
        /// Parses one received part and returns a completed row only in the default mode, once
        /// every enabled channel has all Div parts for the same record time. Every other case
        /// returns null. ba.counter is reset so parsing starts at the front.
        /// </summary>
        public ByteArray Add(ByteArray ba, int ArchiveVersion, int EccPb, Boolean OK, bool bLast)
        {
            // Counts parts since the last FixedData flush, including ones rejected below.
            fd.cntA++;

            ba.counter = 0;
            UInt64 tns = 0;
            DateTime t1 = DateTime.MinValue;
            // Archive versions differ only in the leading fields skipped before the record time,
            // and versions 3 and 4 also skip EccPb bytes. An unknown version reads nothing here,
            // leaving t1 at MinValue.
            if (ArchiveVersion == 0)
            {
                ba.read_u16_BE();
                t1 = ba.read_DateTime_BE();
            } else if (ArchiveVersion == 1)
            {
                ba.read_u16_BE();
                ba.read_u16_BE();
                t1 = ba.read_DateTime_BE();
            } else if (ArchiveVersion == 2)
            {
                ba.read_u16_BE();
                ba.read_u16_BE();
                ba.read_u32_BE();
                t1 = ba.read_DateTime_BE();
            } else if (ArchiveVersion == 3)
            {
                ba.read_u16_BE();
                ba.read_u16_BE();
                ba.read_u32_BE();
                ba.counter += EccPb;
                t1 = ba.read_DateTime_BE(); 
            } else if (ArchiveVersion == 4)
            {
                ba.read_u16_BE();
                ba.read_u16_BE();
                ba.read_u32_BE();
                ba.counter += EccPb;
                t1 = ba.read_DateTime_BE();
            }
            if (isTimeNs)
            {
                tns = ba.read_u64_BE();
            }
            // A new record time discards partial data of the previous record.
            if (t1 != cTime)
            {
                Reset();
                cTime = t1;
            }
            
            
            DateTime t2 = ba.read_DateTime_BE();
            Byte NumEvent = ba.read_u8();
            if (NumEvent > 1)
            {
                return (null);
            }
            int ch = ba.read_u8();
            if (ch >= 16)
            {
                return (null);
            }
            ch += NumEvent * 16;
            float Freq = ba.read_float_BE();
            UInt16 Skip = ba.read_u16_BE();
            Byte Num = ba.read_u8();
            // Num is the part index within the record and must be below Div.
            if (Num >= Div)
            {
                return (null);
            }
            UInt32 flags = 0;
            if (isFlags)
            {
                flags = ba.read_u32_BE();
            }
            ulong flow = 0;
            if (isFlow)
            {
                flow = ba.read_u64_BE();
            }
            Byte[] d = ba.read_Bytes(lenDataDiv);



            // Fixed and TimeNs modes hand the part to FixedData, which writes its own rows, so Add
            // returns null.
            if (isFixed)
            {
                fd.AddDataPart(ch, d, t1, t2, Num, Skip,bLast);
                return null;
            }

            if (isTimeNs)
            {
                fd.AddDataPart2(ch, d, t1, tns, t2, Num, Skip, bLast,Freq,flags,flow);
                return (null);
            }

            // Parts for channels outside the configured mask are dropped.
            if (Data[ch] == null)
            {
                return (null);
            }
            // When OK is false, the part's samples are checked for spikes before use, and any
            // exception drops the part.
            if (OK == false)
            {
                try
                {
                    ByteArray ba1 = new ByteArray(d);
                    int Value_Cnt = ba1.bytes.Length / 4;
                    const float dA = 50f;
                    // MinA keeps the five largest values seen in descending order and MaxA the
                    // five smallest in ascending order. Both start at 0, so only values above or
                    // below zero enter them. Values that enter neither list go into an RMS.
                    float[] MinA = new float[5];
                    float[] MaxA = new float[5];
                    float sum = 0f;
                    int sum_cnt = 0;
                    for (int i = 0; i < Value_Cnt; i++)
                    {
                        float value = ba1.read_float_BE();
                        //max
                        bool skip1 = false, skip2 = false;
                        if (value > MinA[0])
                        {
                            MinA[4] = MinA[3];
                            MinA[3] = MinA[2];
                            MinA[2] = MinA[1];
                            MinA[1] = MinA[0];
                            MinA[0] = value;
                        }
                        else if (value > MinA[1])
                        {
                            MinA[4] = MinA[3];
                            MinA[3] = MinA[2];
                            MinA[2] = MinA[1];
                            MinA[1] = value;
                        }
                        else if (value > MinA[2])
                        {
                            MinA[4] = MinA[3];
                            MinA[3] = MinA[2];
                            MinA[2] = value;
                        }
                        else if (value > MinA[3])
                        {
                            MinA[4] = MinA[3];
                            MinA[3] = value;
                        }
                        else if (value > MinA[4])
                        {
                            MinA[4] = value;
                        }
                        else
                        {
                            skip1 = true;
                        }
                        //min
                        if (value < MaxA[0])
                        {
                            MaxA[4] = MaxA[3];
                            MaxA[3] = MaxA[2];
                            MaxA[2] = MaxA[1];
                            MaxA[1] = MaxA[0];
                            MaxA[0] = value;
                        }
                        else if (value < MaxA[1])
                        {
                            MaxA[4] = MaxA[3];
                            MaxA[3] = MaxA[2];
                            MaxA[2] = MaxA[1];
                            MaxA[1] = value;
                        }
                        else if (value < MaxA[2])
                        {
                            MaxA[4] = MaxA[3];
                            MaxA[3] = MaxA[2];
                            MaxA[2] = value;
                        }
                        else if (value < MaxA[3])
                        {
                            MaxA[4] = MaxA[3];
                            MaxA[3] = value;
                        }
                        else if (value < MaxA[4])
                        {
                            MaxA[4] = value;
                        }
                        else
                        {
                            skip2 = true;
                        }
                        if (skip1 && skip2)
                        {
                            sum += (value * value);
                            sum_cnt++;
                        }
                    }
                    // Rewind by the bytes just read so the next pass starts again at the first
                    // sample.
                    ba1.counter -= Value_Cnt * 4;

                    // If every value entered a list, sum_cnt is 0 and the division gives NaN, so
                    // both comparisons below are false.
                    sum = (float)Math.Sqrt(sum / sum_cnt);
                    // A gap larger than the RMS between the fourth and fifth extreme on either
                    // side marks the whole part as unusable and fills it with NaN.
                    if (MinA[3] - MinA[4] > sum || MaxA[3] - MaxA[4] < -sum)
                    {
                        for (int i = 0; i < Value_Cnt; i++)
                            ba1.append_float_BE(float.NaN);
                        ba1.counter -= Value_Cnt * 4;
                    }
                    else
                    {
                        // Otherwise the fifth extreme, widened by 50, bounds the accepted range.
                        // Each sample outside it is replaced by the mean of the previous output
                        // value and the first in-range sample among the next two, or the previous
                        // value if none is found. Example: prev 10 and next 14 give 12.
                        MinA[4] += dA;
                        MaxA[4] -= dA;
                        float prev = 0f, next;
                        for (int i = 0; i < Value_Cnt; i++)
                        {
                            float value = ba1.read_float_BE();
                            if (value > MinA[4] || value < MaxA[4])
                            {
                                next = prev;
                                int ii = i + 3 < Value_Cnt ? i + 3 : Value_Cnt;
                                int cntw = 0;
                                for (int j = i + 1; j < ii; j++)
                                {
                                    float value1 = ba1.read_float_BE();
                                    cntw++;
                                    if (value1 < MinA[4] && value1 > MaxA[4])
                                    {
                                        next = value1;
                                        break;
                                    }
                                }
                                // Step back over the look-ahead reads and the current sample so
                                // the append lands on the current sample.
                                ba1.counter -= 4 * cntw;
                                ba1.counter -= 4;
                                ba1.append_float_BE((prev + next) / 2);
                                prev = (prev + next) / 2;
                            }
                            else
                            {
                                prev = value;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogFnc.LogDebug(ex, "Add", 4890);

                    return null;
                }
            }

            // Part Num goes to byte offset lenDataDiv*Num in the channel buffer.
            Array.Copy(d, 0, Data[ch], lenDataDiv * Num, lenDataDiv);
            isData[ch][Num] = true;

            // Any enabled channel still missing a part keeps the record open.
            foreach (Boolean[] k in isData)
            {
                if (k != null)
                {
                    foreach (Boolean l in k)
                    {
                        if (l == false)
                        {
                            return null;
                        }
                    }
                }
            }
            // Header of 24 bytes plus optional flags and flow; TimeNs is not written because
            // TimeNs mode never reaches this point.
            int m = 24;
            if (isFlags) m += 4;
            if (isFlow) m += 8;
            ByteArray ba2 = new ByteArray(totalLen+m);
            ba2.append_DateTime_BE(t1);
            ba2.append_DateTime_BE(t2);
            ba2.append_u16_BE(Spp);
            ba2.append_float_BE(Freq);
            ba2.append_u16_BE(Skip);
            if (isFlags) ba2.append_u32_BE(flags);
            if (isFlow) ba2.append_u64_BE(flow);
            // Channel data follow in ascending index order, matching utd.
            for (int i = 0; i < 32;i++ ){
                if (Data[i] != null)
                {
                    ba2.append_Bytes(Data[i]);
                }
            }
            // Cleared so a further part with the same time starts a new record.
            Reset();
            return ba2;
        }
    }
}
