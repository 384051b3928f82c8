/*
 * Defines settings and status records for online export, download and connection handling,
 * together with their serialized forms. ExportOnlineConfig goes through XML. The others have
 * hand-written binary forms that start with a version byte 0 and are read back field by field in
 * the order they were written, so each writer and reader pair must change together. Readers throw
 * NotSupportedException on another version, except ExportOnlineStatus.FromBytes, which returns
 * null. Nested lists are written as a count followed by each child's own ToBytes, and readers
 * build the children from the same reader.
 */
using System.Linq;
using System;

using QUADETOR.Structures;
using QUADETOR.Types;
using ENVIS.Model;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace ENVIS.Model
{
    public class ExportOnlineConfig
    {
        public int Period;
        /// <summary>
        /// The TimeSpan is hidden from XML and stored instead as whole seconds through
        /// PerformAtSerS.
        /// </summary>
        [XmlIgnore]
        public TimeSpan PerformAt;
        [XmlElement("PerformAt")]
        public int PerformAtSerS
        {
            get
            {
                // Ticks are 100 ns, so 10,000,000 ticks make one second; e.g. 01:30:00 is written
                // as 5400, and sub-second parts are dropped.
                return (int)(PerformAt.Ticks / 10000000);
            }
            set
            {
                // The long literal keeps value * 10,000,000 in 64-bit arithmetic so large second
                // counts do not overflow int.
                PerformAt = new TimeSpan(value * 10000000L);
            }
        }
        public int StoredFiles;
        public int AggMain;
        public int AggPQMain;
        public int AggJaltaro;
        public int[] Archs;
        public string[] QuantitySets;
        public bool UseArchs;
        public EEnergyAggType EType;
    }

    /// <summary>
    /// Records the result of an export run, stored as bytes by ToBytes and restored by FromBytes.
    /// </summary>
    public class ExportOnlineStatus
    {
        public DateTime Time;
        public string Result;
        public List<string[]> Files;
        public DateRange range;

        public byte[] ToBytes()
        {
            using (var stream = new System.IO.MemoryStream())
            {
                using (var br = new System.IO.BinaryWriter(stream, System.Text.Encoding.UTF8))
                {
                    br.Write((byte)0);//version
                    br.Write(Time.Ticks);
                    // BinaryWriter length-prefixes strings, and a null Result is written as an
                    // empty string.
                    br.Write(Result ?? "");
                    if (Files == null)
                    {
                        br.Write("");
                    }
                    else
                    {
                        // Each file's string array is joined with '|', and the arrays are joined
                        // with a carriage return, e.g. {a,b},{c} becomes "a|b\rc". A null list and
                        // an empty list both produce an empty string, which FromBytes reads back
                        // as null.
                        br.Write(string.Join("\r", Files.Select(a => string.Join("|", a))));
                    }
                    // The range is optional and has no marker, so FromBytes detects it only by
                    // data remaining after the file list.
                    if (range != null)
                    {
                        br.Write(range.DateMin.Ticks);
                        br.Write(range.DateMax.Ticks);
                    }
                    return stream.ToArray();
                }
            }
        }

        public static ExportOnlineStatus FromBytes(byte[] data)
        {
            if (data == null)
            {
                return null;
            }
            using (var stream = new System.IO.MemoryStream(data))
            {
                using (var br = new System.IO.BinaryReader(stream, System.Text.Encoding.UTF8))
                {
                    // Only version 0 is understood; any other first byte falls through to return
                    // null, and null input also gives null.
                    if (br.ReadByte() == 0)
                    {
                        var result = new ExportOnlineStatus();
                        result.Time = new DateTime(br.ReadInt64());
                        result.Result = br.ReadString();
                        string fls = br.ReadString();
                        // An empty string means no files; otherwise the splits reverse the joins
                        // done in ToBytes.
                        result.Files = (fls == "") ? null : fls.Split('\r').Select(a => a.Split('|')).ToList();
                        if (stream.Position < stream.Length)
                        {
                            var dmin = new DateTime(br.ReadInt64());
                            var dmax = new DateTime(br.ReadInt64());
                            result.range = new DateRange(dmin, dmax);
                        }
                        return result;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Holds one download rule per archive code, kept in memory as nullable properties and written
    /// by ToBytes as a fixed 32-byte record.
    /// </summary>
    public class DownloadOnlineRow
    {
        public byte arch;
        /// <summary>
        /// Used by FromBytes: periodS and startAt are seconds, converted to ticks by multiplying by
        /// 10,000,000, so periodS 900 gives a 15-minute Period.
        /// </summary>
        public DownloadOnlineRow(byte arch, uint periodS, uint startAt, bool? download, bool now, bool main, bool harm, bool mm, bool min, bool max, byte maxHarms, ushort dataLimit, ushort timeout, EZpusobStahovani downloadType)
            : this(arch, download, new TimeSpan(periodS * 10000000L), now, new TimeSpan(startAt * 10000000L))
        {
            Main = main;
            Harmonics = harm;
            MM = mm;
            Min = min;
            Max = max;
            MaxHarm = maxHarms;
            DataLimit = dataLimit;
            Timeout = timeout;
            DownloadType = downloadType;
        }
        /// <summary>
        /// periodM is in minutes, so 15 becomes a 15-minute Period. StartAt is zero, and DataLimit,
        /// Timeout, DownloadType, From and To get fixed starting values.
        /// </summary>
        public DownloadOnlineRow(byte arch, bool? download, uint periodM, bool? now)
            : this(arch, download, new TimeSpan(periodM * 10000000L * 60), now, TimeSpan.Zero)
        {
            DataLimit = 512;
            Timeout = 180;
            DownloadType = EZpusobStahovani.PosledniHodina;
            From = new DateTime(2010, 1, 1);
            To = new DateTime(9000, 1, 1);
        }

        /// <summary>
        /// Base constructor chained by the others; it sets only the archive and scheduling values,
        /// leaving the flags and limits at their defaults.
        /// </summary>
        public DownloadOnlineRow(byte arch, bool? download, TimeSpan? period, bool? now, TimeSpan? startAt)
        {
            this.arch = arch;
            Download = download;
            Period = period;
            Now = now;
            StartAt = startAt;
        }
        [XmlIgnore]
        public string Archive
        {
            get
            {
                // Codes 252 to 255 have fixed localized labels; any other code is looked up
                // through ArchDescriptionDB.GetName.
                switch (arch)
                {
                    case 255: return global::Resources.GlobalTR.All;
                    case 254: return global::Resources.GlobalTR.MainData;
                    case 253: return global::Resources.GlobalTR.ElectricityMeter;
                    case 252: return global::Resources.GlobalTR.Avg;
                    default: return ArchDescriptionDB.GetName(arch);
                }
            }
        }

        public bool? Download { get; set; }
        public TimeSpan? Period { get; set; }
        public bool? Now { get; set; }
        public TimeSpan? StartAt { get; set; }
        public QUADETOR.Lib.DownloadType DownloadTypeLocal
        {
            get
            {
                // DownloadType 255 stands for no download type and is exposed as null; setting
                // null stores 255 back.
                return (int)DownloadType == 255 ? null : new QUADETOR.Lib.DownloadType(DownloadType);
            }
            set
            {
                DownloadType = value == null ? (EZpusobStahovani)255 : value.ZpusobStahovani;
            }
        }
        public string Details
        {
            get
            {
                // Comma-joined localized labels of the set flags, always in the order Main,
                // Harmonics, MM, Min, Max.
                List<string> details = new List<string>();
                if (Main)
                {
                    details.Add(global::Resources.GlobalTR.MainData);
                }
                if (Harmonics)
                {
                    details.Add(global::Resources.GlobalTR.Harmonics);
                }
                if (MM)
                {
                    details.Add(global::Resources.GlobalTR.ModbusMaster);
                }
                if (Min)
                {
                    details.Add(global::Resources.GlobalTR.Min);
                }
                if (Max)
                {
                    details.Add(global::Resources.GlobalTR.Max);
                }
                return string.Join(", ", details);
            }
            set
            {
                // Each flag is set when the given text contains its localized label, so the order
                // and separators in the text do not matter.
                Main = value.Contains(global::Resources.GlobalTR.MainData);
                Harmonics = value.Contains(global::Resources.GlobalTR.Harmonics);
                MM = value.Contains(global::Resources.GlobalTR.ModbusMaster);
                Min = value.Contains(global::Resources.GlobalTR.Min);
                Max = value.Contains(global::Resources.GlobalTR.Max);
            }
        }
        public DateTime From;
        public DateTime To;
        public DateTime? FromLocal
        {
            get
            {
                // DateTime.MinValue marks an unset bound and shows as null; any other value is
                // converted to local time for display.
                return From == DateTime.MinValue ? (DateTime?)null : From.ToLocalTime();
            }
            set
            {
                // The value is converted back from local time to UTC before it is stored.
                From = value.HasValue ? value.Value.ToUniversalTime() : DateTime.MinValue;
            }
        }
        public DateTime? ToLocal
        {
            get
            {
                return To == DateTime.MinValue ? (DateTime?)null : To.ToLocalTime();
            }
            set
            {
                // Same mapping as FromLocal: null stores DateTime.MinValue, and a set value is
                // stored in UTC.
                To = value.HasValue ? value.Value.ToUniversalTime() : DateTime.MinValue;
            }
        }
        public bool Main, Harmonics, MM, Min, Max;
        public byte MaxHarm;
        public ushort DataLimit;
        public ushort Timeout;
        public EZpusobStahovani DownloadType;
        /// <summary>
        /// Writes 32 bytes in this order: archive 1, period and start 4 each in whole seconds,
        /// flags 1, MaxHarm 1, DataLimit and Timeout 2 each, DownloadType 1, then From and To ticks
        /// 8 each. A null Period or StartAt is written as 0.
        /// </summary>
        public void ToBytes(ByteArray ba)
        {
            ba.append_u8(arch);
            ba.append_u32(Period == null ? 0 : (uint)Period.Value.TotalSeconds);
            ba.append_u32(StartAt == null ? 0 : (uint)StartAt.Value.TotalSeconds);
            // Bit 0 holds Download and bit 1 holds Now; Main, Harmonics, MM, Min and Max take bits
            // 2 to 6. For example, Download, Main and Max give 1 + 4 + 64 = 69. A null Download or
            // Now is written as 0 and reads back as false.
            ba.append_u8((byte)((Download.GetValueOrDefault() ? 1 : 0) + (Now.GetValueOrDefault() ? 2 : 0)
                + (Main ? 4 : 0) + (Harmonics ? 8 : 0) + (MM ? 16 : 0) + (Min ? 32 : 0) + (Max ? 64 : 0)));
            ba.append_u8(MaxHarm);
            ba.append_u16(DataLimit);
            ba.append_u16(Timeout);
            ba.append_u8((byte)DownloadType);
            ba.append_s64(From.Ticks);
            ba.append_s64(To.Ticks);
        }
        public static DownloadOnlineRow FromBytes(ByteArray ba)
        {
            // Reads the fields in the same order ToBytes writes them, and unpacks the flag byte
            // with the same bit masks.
            byte arch = ba.read_u8();
            uint periodS = ba.read_u32();
            uint startAt = ba.read_u32();
            byte b = ba.read_u8();
            byte maxHarms = ba.read_u8();
            ushort dataLimit = ba.read_u16();
            ushort timeout = ba.read_u16();
            EZpusobStahovani downloadType = (EZpusobStahovani)ba.read_u8();
            long time_from = ba.read_s64();
            long time_to = ba.read_s64();
            // Ticks are tagged as UTC, which matches FromLocal and ToLocal storing UTC.
            DateTime from = new DateTime(time_from, DateTimeKind.Utc);
            DateTime to = new DateTime(time_to, DateTimeKind.Utc);
            return new DownloadOnlineRow(arch, periodS, startAt, (b & 1) != 0, (b & 2) != 0, (b & 4) != 0, (b & 8) != 0, (b & 16) != 0,
                (b & 32) != 0, (b & 64) != 0, maxHarms, dataLimit, timeout, downloadType) { From = from, To = to };
        }
        public void CopyTo(DownloadOnlineRow to)
        {
            // Every copied field is a value type or a nullable value, so the target shares no
            // objects with the source.
            to.arch = arch;
            to.Download = Download;
            to.Harmonics = Harmonics;
            to.Main = Main;
            to.Max = Max;
            to.MaxHarm = MaxHarm;
            to.Min = Min;
            to.MM = MM;
            to.Now = Now;
            to.Period = Period;
            to.StartAt = StartAt;
            to.DataLimit = DataLimit;
            to.Timeout = Timeout;
            to.DownloadType = DownloadType;
            to.From = From;
            to.To = To;
        }
    }
    /// <summary>
    /// Holds a concurrency limit and the download rules, encoded into a ByteArray.
    /// </summary>
    public class DownloadOnlineConfig
    {
        public ushort MaxConcurrency;
        public DownloadOnlineRow[] Rows;

        public DownloadOnlineConfig()
        {
        }
        public DownloadOnlineConfig(ByteArray ba)
        {
            FromBytes(ba);
        }
        public ByteArray ToBytes()
        {
            // Capacity is the 5-byte header (version 1, MaxConcurrency 2, row count 2) plus 32
            // bytes per row, so 3 rows need 101 bytes.
            ByteArray ba = new ByteArray(Rows == null ? 5 : 5 + Rows.Length * 32);
            ba.append_u8(0);//version
            ba.append_u16(MaxConcurrency);
            if (Rows == null)
            {
                ba.append_u16(0);
            }
            else
            {
                ba.append_u16((ushort)Rows.Length);
                foreach (var r in Rows)
                {
                    r.ToBytes(ba);
                }
            }
            return ba;
        }
        public void FromBytes(ByteArray ba)
        {
            // Replaces MaxConcurrency and Rows with what is read; the version must match the 0
            // that ToBytes writes.
            int ver = ba.read_u8();
            if (ver != 0)
            {
                throw new NotSupportedException(string.Format("Version {0} is not supported", ver));
            }
            MaxConcurrency = ba.read_u16();
            var rows = new List<DownloadOnlineRow>();
            int count = ba.read_u16();
            for (int i = 0; i < count; i++)
            {
                // Each DownloadOnlineRow.FromBytes call advances through ba, so the rows must be
                // read one after another in stored order.
                rows.Add(DownloadOnlineRow.FromBytes(ba));
            }
            Rows = rows.ToArray();
        }
    }

    /// <summary>
    /// Holds a status tree of devices and their archives; after the version byte, the device count
    /// is written as a 32-bit int.
    /// </summary>
    public class DownloadStatus
    {
        public List<DownloadStatusDeviceRows> Devices;

        public DownloadStatus()
        {
        }
        public DownloadStatus(byte[] data)
        {
            FromBytes(data);
        }
        public byte[] ToBytes()
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms, System.Text.Encoding.UTF8))
                {
                    // Devices must be set before calling; the count goes first so FromBytes knows
                    // how many device records follow.
                    int count = Devices.Count;
                    bw.Write((byte)0);//version
                    bw.Write(count);
                    foreach (var d in Devices)
                    {
                        d.ToBytes(bw);
                    }
                    return ms.ToArray();
                }
            }
        }

        public void FromBytes(byte[] data)
        {
            using (var ms = new System.IO.MemoryStream(data))
            {
                using (var br = new System.IO.BinaryReader(ms, System.Text.Encoding.UTF8))
                {
                    var ver = br.ReadByte();
                    if (ver != 0)
                    {
                        throw new NotSupportedException(string.Format("Version {0} is not supported", ver));
                    }
                    int count = br.ReadInt32();
                    List<DownloadStatusDeviceRows> rows = new List<DownloadStatusDeviceRows>();
                    for (int i = 0; i < count; i++)
                    {
                        rows.Add(new DownloadStatusDeviceRows(br));
                    }
                    // A fresh list is built, so earlier Devices content is replaced rather than
                    // merged.
                    Devices = rows;
                }
            }
        }
    }

    public class DownloadStatusDeviceRows
    {
        public string URL;
        public string Device;
        public List<DownloadStatusArchiveRow> Archives;

        public DownloadStatusDeviceRows()
        {
        }
        /// <summary>
        /// Reads from the caller's reader and advances it past this device's record so the next
        /// record can follow.
        /// </summary>
        public DownloadStatusDeviceRows(System.IO.BinaryReader br)
        {
            FromBytes(br);
        }
        public void ToBytes(System.IO.BinaryWriter bw)
        {
            // Writes both strings (null as empty), the archive count, then each archive record;
            // Archives must not be null.
            bw.Write(URL ?? "");
            bw.Write(Device ?? "");
            var count = Archives.Count;
            bw.Write(count);
            foreach (var item in Archives)
            {
                item.ToBytes(bw);
            }
        }
        public void FromBytes(System.IO.BinaryReader br)
        {
            URL = br.ReadString();
            Device = br.ReadString();
            var count = br.ReadInt32();
            var rows = new List<DownloadStatusArchiveRow>(count);
            for (int i = 0; i < count; i++)
            {
                rows.Add(new DownloadStatusArchiveRow(br));
            }
            Archives = rows;
        }
    }

    /// <summary>
    /// Fixed 19-byte record: archive 1, time ticks 8, result 1, progress 1, and two 4-byte
    /// counters.
    /// </summary>
    public class DownloadStatusArchiveRow
    {
        public byte Archive;
        public DateTime Time;
        public QUADETOR.Lib.DownloadManager.EDownloadResul LastResult;
        public QUADETOR.Remoting.Structures.Progress Progress;
        public int SucDownload;
        public int TotalDownload;

        public DownloadStatusArchiveRow()
        {
        }
        public DownloadStatusArchiveRow(System.IO.BinaryReader br)
        {
            FromBytes(br);
        }
        public void ToBytes(System.IO.BinaryWriter bw)
        {
            bw.Write(Archive);
            bw.Write(Time.Ticks);
            // Both enums are stored as single bytes, so their values must fit in 0..255.
            bw.Write((byte)LastResult);
            bw.Write((byte)Progress);
            bw.Write(SucDownload);
            bw.Write(TotalDownload);
        }
        public void FromBytes(System.IO.BinaryReader br)
        {
            Archive = br.ReadByte();
            // Time comes back with an unspecified kind, unlike ConnectionOnlineStatusRow, which
            // tags its time as UTC.
            Time = new DateTime(br.ReadInt64());
            LastResult = (QUADETOR.Lib.DownloadManager.EDownloadResul)br.ReadByte();
            Progress = (QUADETOR.Remoting.Structures.Progress)br.ReadByte();
            SucDownload = br.ReadInt32();
            TotalDownload = br.ReadInt32();
        }
    }

    public class ConnectionOnlineConfig
    {
        public uint Cntr;
        public ConnectionOnlineRow[] Rows;

        public ConnectionOnlineConfig(byte[] data)
        {
            FromBytes(data);
        }
        public ConnectionOnlineConfig()
        {
        }

        public byte[] ToBytes()
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                // This writer and the reader in FromBytes use the default BinaryWriter and
                // BinaryReader encoding, UTF-8, for the url strings.
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms))
                {
                    bw.Write((byte)0);//version
                    bw.Write(Cntr);
                    if (Rows == null)
                    {
                        // A null Rows is written as a zero count and reads back as an empty array.
                        bw.Write(0);
                    }
                    else
                    {
                        bw.Write(Rows.Length);
                        foreach (var item in Rows)
                        {
                            item.ToBytes(bw);
                        }
                    }
                    return ms.ToArray();
                }
            }
        }

        public void FromBytes(byte[] data)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data))
            {
                using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                {
                    var ver = br.ReadByte();
                    if (ver != 0)
                    {
                        throw new NotSupportedException(string.Format("Version {0} is not supported", ver));
                    }
                    Cntr = br.ReadUInt32();
                    var count = br.ReadInt32();
                    var rows = new ConnectionOnlineRow[count];
                    for (int i = 0; i < count; i++)
                    {
                        rows[i] = new ConnectionOnlineRow(br);
                    }
                    Rows = rows;
                }
            }
        }
    }

    public class ConnectionOnlineRow
    {
        /// <summary>
        /// Wraps RepeatUpdateE to give each value a localized ToString; Equals and GetHashCode
        /// compare by the wrapped value, so two wrappers of the same value are equal.
        /// </summary>
        public class RepeatUpdate
        {
            public RepeatUpdateE Value;
            public RepeatUpdate(RepeatUpdateE value)
            {
                Value = value;
            }
            public override bool Equals(object obj)
            {
                var tis = obj as RepeatUpdate;
                return tis != null && (Value == tis.Value);
            }
            public override int GetHashCode()
            {
                return Value.GetHashCode();
            }
            public override string ToString()
            {
                switch (Value)
                {
                    case RepeatUpdateE.None: return global::Resources.GlobalTR.None;
                    case RepeatUpdateE.Repeatedly: return global::Resources.GlobalTR.Repeat;
                    case RepeatUpdateE.Once: return global::Resources.GlobalTR.Once;
                    // Values outside None, Repeatedly and Once fall back to Enum.ToString, which
                    // gives the number.
                    default: return Value.ToString();
                }
            }
        }
        public enum RepeatUpdateE : byte
        {
            None = 0, Repeatedly = 1, Once = 2,
        }
        public uint ID;
        public string url;
        public RepeatUpdateE Repeat;
        public ConnectionOnlineRow(System.IO.BinaryReader br)
        {
            FromBytes(br);
        }
        public ConnectionOnlineRow()
        {
        }
        public void ToBytes(System.IO.BinaryWriter bw)
        {
            // The record order is ID, Repeat as one byte, then url, and FromBytes reads in the
            // same order. url must be non-null, since BinaryWriter throws on a null string and no
            // fallback is applied here.
            bw.Write(ID);
            bw.Write((byte)Repeat);
            bw.Write(url);
        }
        public void FromBytes(System.IO.BinaryReader br)
        {
            ID = br.ReadUInt32();
            Repeat = (RepeatUpdateE)br.ReadByte();
            url = br.ReadString();
        }
    }

    /// <summary>
    /// Holds the per-connection status list, encoded after a version byte as an int count followed
    /// by the rows.
    /// </summary>
    public class ConnectionOnlineStatus
    {
        public List<ConnectionOnlineStatusRow> Rows;

        public ConnectionOnlineStatus()
        {
        }
        public ConnectionOnlineStatus(byte[] data)
        {
            FromBytes(data);
        }
        public byte[] ToBytes()
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms))
                {
                    bw.Write((byte)0);//version
                    if (Rows == null)
                    {
                        // A null Rows is written as zero rows and comes back as an empty list.
                        bw.Write(0);
                    }
                    else
                    {
                        bw.Write(Rows.Count);
                        foreach (var item in Rows)
                        {
                            item.ToBytes(bw);
                        }
                    }
                    return ms.ToArray();
                }
            }
        }

        public void FromBytes(byte[] data)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data))
            {
                using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                {
                    var ver = br.ReadByte();
                    if (ver != 0)
                    {
                        throw new NotSupportedException(string.Format("Version {0} is not supported", ver));
                    }
                    var count = br.ReadInt32();
                    var rows = new List<ConnectionOnlineStatusRow>(count);
                    for (int i = 0; i < count; i++)
                    {
                        rows.Add(new ConnectionOnlineStatusRow(br));
                    }
                    Rows = rows;
                }
            }
        }
    }

    public class ConnectionOnlineStatusRow
    {
        public uint ID;
        public string Device;
        public uint SN;
        public DateTime Time;

        public ConnectionOnlineStatusRow()
        {
        }
        public ConnectionOnlineStatusRow(System.IO.BinaryReader br)
        {
            FromBytes(br);
        }
        public void ToBytes(System.IO.BinaryWriter bw)
        {
            // Writes ID, Device (null as empty), SN and the time as ticks, in the order FromBytes
            // reads them.
            bw.Write(ID);
            bw.Write(Device ?? "");
            bw.Write(SN);
            bw.Write(Time.Ticks);
        }
        public void FromBytes(System.IO.BinaryReader br)
        {
            ID = br.ReadUInt32();
            Device = br.ReadString();
            SN = br.ReadUInt32();
            Time = new DateTime(br.ReadInt64(), DateTimeKind.Utc);
        }
    }
}
