// Stand-in for one analyser on this machine: its archives (one per kind the universal archive description names), records made from a rule of time, no real device.
using System;
using System.Collections.Generic;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace DeviceStandIn
{
    public partial class StandIn
    {
        /// <summary>
        /// One quantity of an archive record: its name, the archive subgroup it belongs to (group
        /// name and unit) and its type on the wire.
        /// </summary>
        public class StandInField
        {
            public string Name;
            public string Group;
            public string Unit;
            public UniversalConfigs.Etyp Typ;

            public int Length
            {
                get { return Typ == UniversalConfigs.Etyp.ET_u8 ? 1 : Typ == UniversalConfigs.Etyp.ET_u16 ? 2 : 4; }
            }
        }

        /// <summary>
        /// One archive of the device: its number (EArchiveType), the group name the universal
        /// archive description gives it (the name UniversalConfigs.GetACByArchiveName looks for),
        /// its group index, the record interval and the quantities of a record.
        /// </summary>
        public class StandInArchive
        {
            public EArchiveType Type;
            public string Name;
            public int Ic;
            public int Interval;
            public List<StandInField> Fields = new List<StandInField>();

            /// <summary>
            /// Record length: Length (u16), Time (ms, u64) and the quantities.
            /// </summary>
            public int RecordLength
            {
                get
                {
                    int len = 2 + 8;
                    foreach (StandInField f in Fields)
                        len += f.Length;
                    return len;
                }
            }

            public StandInArchive Add(string group, string unit, UniversalConfigs.Etyp typ, params string[] names)
            {
                foreach (string n in names)
                    Fields.Add(new StandInField { Name = n, Group = group, Unit = unit, Typ = typ });
                return this;
            }
        }

        /// <summary>
        /// The archives this device keeps, by archive number.
        /// </summary>
        public readonly List<StandInArchive> Archives = new List<StandInArchive>();

        const UniversalConfigs.Etyp F = UniversalConfigs.Etyp.ET_float;
        const UniversalConfigs.Etyp U16 = UniversalConfigs.Etyp.ET_u16;
        const UniversalConfigs.Etyp U8 = UniversalConfigs.Etyp.ET_u8;

        /// <summary>
        /// Event kinds of the PQ event archive (EvType): a voltage dip, a swell, an interruption.
        /// </summary>
        public const byte EventDip = 1, EventSwell = 2, EventInterruption = 3;

        void CreateArchives()
        {
            Archives.Clear();
            // The main archive keeps the layout the existing download test reads (U1..U3, I1..I3).
            Archives.Add(new StandInArchive { Type = EArchiveType.MainArchive, Name = "Main", Ic = MainArchiveIc, Interval = (int)ArcConfig.RecInterval }
                .Add("U", "V", F, "U1", "U2", "U3").Add("I", "A", F, "I1", "I2", "I3"));
            Archives.Add(new StandInArchive { Type = EArchiveType.SProfile, Name = "SProfile", Ic = 2, Interval = 900 }
                .Add("P", "W", F, "P").Add("Q", "var", F, "Q"));
            Archives.Add(new StandInArchive { Type = EArchiveType.MProfile, Name = "MProfile", Ic = 3, Interval = 900 }
                .Add("P", "W", F, "Pmax").Add("Q", "var", F, "Qmax"));
            Archives.Add(new StandInArchive { Type = EArchiveType.LOG, Name = "Log", Ic = 4, Interval = 3600 }
                .Add("Log", "", U16, "Code"));
            Archives.Add(new StandInArchive { Type = EArchiveType.PQMainArchive, Name = "MainPQ", Ic = 5, Interval = 600 }
                .Add("f", "Hz", F, "Freq").Add("U", "V", F, "U1", "U2", "U3").Add("THDU", "%", F, "THDU1", "THDU2", "THDU3").Add("Pst", "", F, "Pst1", "Pst2", "Pst3"));
            Archives.Add(new StandInArchive { Type = EArchiveType.PQEvents, Name = "PQevents", Ic = 6, Interval = 1800 }
                .Add("Event", "", U8, "EvType", "Phase").Add("Duration", "s", F, "Duration").Add("Extreme", "V", F, "Extreme"));
            Archives.Add(new StandInArchive { Type = EArchiveType.JaltaroArchive, Name = "Elmeter", Ic = 7, Interval = 900 }
                .Add("EP", "Wh", F, "EPimp").Add("EQ", "varh", F, "EQimp"));
            Archives.Add(new StandInArchive { Type = EArchiveType.VLNYArchive, Name = "GO", Ic = 8, Interval = 3600 }
                .Add("Wave", "V", F, "S1", "S2", "S3", "S4", "S5", "S6", "S7", "S8", "S9", "S10", "S11", "S12", "S13", "S14", "S15", "S16"));
            Archives.Add(new StandInArchive { Type = EArchiveType.MMArchive, Name = "Modbus Master", Ic = 9, Interval = 300 }
                .Add("Reg", "", U16, "Reg1", "Reg2", "Reg3", "Reg4"));
            Archives.Add(new StandInArchive { Type = EArchiveType.HistArchive, Name = "Histogram", Ic = 10, Interval = 3600 }
                .Add("Hist", "%", F, "H1", "H2", "H3", "H4", "H5", "H6", "H7", "H8", "H9", "H10"));
            Archives.Add(new StandInArchive { Type = EArchiveType.UNBArchive, Name = "Unbalance", Ic = 11, Interval = 600 }
                .Add("Unb", "%", F, "UnbU", "UnbI"));
            Archives.Add(new StandInArchive { Type = EArchiveType.ELOGArchive, Name = "Event Log", Ic = 12, Interval = 2400 }
                .Add("Log", "", U16, "Code").Add("Value", "V", F, "Value"));
            Archives.Add(new StandInArchive { Type = EArchiveType.TrendArchive, Name = "Trend", Ic = 13, Interval = 600 }
                .Add("Harm", "%", F, "H2", "H3", "H4", "H5", "H6", "H7", "H8", "H9", "H10", "H11"));
            Archives.Add(new StandInArchive { Type = EArchiveType.AvgArchive, Name = "Avg", Ic = 14, Interval = 600 }
                .Add("U", "V", F, "U1", "U2", "U3"));
        }

        public StandInArchive GetArchive(int number)
        {
            foreach (StandInArchive a in Archives)
                if ((int)a.Type == number)
                    return a;
            return null;
        }

        /// <summary>
        /// Value of quantity n of archive a in the record taken at time (record index i): each
        /// follows its own slow rule of time; the PQ events are dips, swells and an interruption in
        /// turn.
        /// </summary>
        public static double FieldValue(StandInArchive a, int n, DateTime time, int i)
        {
            double hour = time.Hour + time.Minute / 60.0;
            double wave = Math.Sin(2 * Math.PI * hour / 24);
            switch (a.Type)
            {
                case EArchiveType.MainArchive:
                    return n < 3 ? Voltage(time, n) / 100.0 : Current(time, n - 3) / 1000.0;
                case EArchiveType.SProfile:
                case EArchiveType.MProfile:
                    return n == 0 ? 6900 + 1000 * wave : 1200 + 300 * wave;
                case EArchiveType.LOG:
                    return 100 + i % 7;
                case EArchiveType.PQMainArchive:
                    if (n == 0) return 50 + 0.02 * wave;
                    if (n < 4) return 230 + 2 * wave + (n - 1) * 0.5;
                    if (n < 7) return 2.5 + wave + (n - 4) * 0.1;
                    return 0.4 + 0.1 * wave;
                case EArchiveType.PQEvents:
                    {
                        byte kind = PQEventKind(i);
                        if (n == 0) return kind;
                        if (n == 1) return i % 3;
                        if (n == 2) return kind == EventInterruption ? 2.5 : 0.02 * (1 + i % 5);
                        return kind == EventDip ? 150 + 10 * (i % 5) : kind == EventSwell ? 255 + 3 * (i % 5) : 5;
                    }
                case EArchiveType.JaltaroArchive:
                    // Counters: they grow with every record.
                    return n == 0 ? 1725.0 * (i + 1) : 300.0 * (i + 1);
                case EArchiveType.VLNYArchive:
                    return 325 * Math.Sin(2 * Math.PI * n / 16);
                case EArchiveType.MMArchive:
                    return (i * 4 + n) % 65536;
                case EArchiveType.HistArchive:
                    return n == 4 ? 60 : n == 3 || n == 5 ? 15 : 2.5;
                case EArchiveType.UNBArchive:
                    return n == 0 ? 0.8 + 0.3 * wave : 4 + wave;
                case EArchiveType.ELOGArchive:
                    return n == 0 ? 200 + i % 4 : 230 + i % 10;
                case EArchiveType.TrendArchive:
                    return 3.0 / (n + 2) + 0.2 * wave;
                default:
                    return 230 + wave;
            }
        }

        /// <summary>
        /// PQ event i: mostly dips and swells in turn, every fifth an interruption.
        /// </summary>
        public static byte PQEventKind(int i)
        {
            if (i % 5 == 4)
                return EventInterruption;
            return i % 2 == 0 ? EventDip : EventSwell;
        }

        /// <summary>
        /// Time of record 0 of every archive (UTC); an erase moves it to the time of the erase.
        /// </summary>
        public int RecordCount(StandInArchive a, DateTime utcNow)
        {
            if (utcNow < StartUtc)
                return 0;
            long n = (long)((utcNow - StartUtc).TotalSeconds / a.Interval) + 1;
            return (int)Math.Min(n, MainMaxRecs);
        }

        public DateTime RecordTime(StandInArchive a, int index)
        {
            return StartUtc.AddSeconds((double)index * a.Interval);
        }

        /// <summary>
        /// Record i of archive a in the universal layout of its description (version 0): Length
        /// (u16), Time (ms, u64), then the quantities, all big-endian.
        /// </summary>
        public ByteArray ArchiveRecord(StandInArchive a, int index)
        {
            DateTime time = RecordTime(a, index);
            ByteArray rec = new ByteArray(a.RecordLength);
            rec.counter = 0;
            rec.append_u16_BE((ushort)a.RecordLength);
            rec.append_DateTime_BE(time);
            for (int n = 0; n < a.Fields.Count; n++)
            {
                double v = FieldValue(a, n, time, index);
                switch (a.Fields[n].Typ)
                {
                    case UniversalConfigs.Etyp.ET_u8: rec.append_u8((byte)v); break;
                    case UniversalConfigs.Etyp.ET_u16: rec.append_u16_BE((ushort)v); break;
                    default: rec.append_float_BE((float)v); break;
                }
            }
            return rec;
        }

        /// <summary>
        /// The universal archive description (0x74): per archive a group (its name) with a
        /// subgroup per quantity group, and the record items Length, Time and the quantities.
        /// </summary>
        void CreateArchiveDescription()
        {
            UniArchive = new UniversalConfigs();
            foreach (StandInArchive a in Archives)
            {
                UniArchive.lInfoArchiveC.Add(new UniversalConfigs.InfoArchiveC(a.Ic, 0, 0, 0, 1f, "", a.Name));
                List<string> groups = new List<string>();
                foreach (StandInField f in a.Fields)
                {
                    if (groups.Contains(f.Group))
                        continue;
                    groups.Add(f.Group);
                    UniArchive.lInfoArchiveC.Add(new UniversalConfigs.InfoArchiveC(a.Ic, groups.Count, 0, 0, 1f, f.Unit, f.Group));
                }
                AddRecordItem(a.Ic, "Length", 0, UniversalConfigs.Etyp.ET_u16);
                AddRecordItem(a.Ic, "Time", 0, UniversalConfigs.Etyp.ET_datetime);
                foreach (StandInField f in a.Fields)
                    AddRecordItem(a.Ic, f.Name, groups.IndexOf(f.Group) + 1, f.Typ);
            }
        }

        void AddRecordItem(int ic, string name, int ics, UniversalConfigs.Etyp typ)
        {
            UniversalConfigs.InfoArchiveD d = new UniversalConfigs.InfoArchiveD { name = name, ic = ic, ics = ics, icss = 0, typ = typ, zapis = true };
            UniArchive.lInfoArchiveD.Add(d);
        }
    }
}
