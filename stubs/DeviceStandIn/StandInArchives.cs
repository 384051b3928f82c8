// Stand-in for one analyser on this machine: its archives (one per kind the universal archive description names), records made from a rule of time, no real device.
using System;
using System.Collections.Generic;
using System.Linq;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace DeviceStandIn
{
    public partial class StandIn
    {
        /// <summary>
        /// One quantity of an archive record: its name, the archive subgroup it belongs to (group
        /// name and unit; no group: the archive's own group, whose fields the program names
        /// without a group), its type on the wire, its kind (info2: 0 value, 1 avg, 3 max) and,
        /// for a float array, its length.
        /// </summary>
        public class StandInField
        {
            public string Name;
            public string Group;
            public string Unit;
            public UniversalConfigs.Etyp Typ;
            public int Info2;
            public int Count;

            public int Length
            {
                get
                {
                    switch (Typ)
                    {
                        case UniversalConfigs.Etyp.ET_u8: return 1;
                        case UniversalConfigs.Etyp.ET_u16: return 2;
                        case UniversalConfigs.Etyp.ET_datetime: return 8;
                        case UniversalConfigs.Etyp.ET_floatArray: return 4 * Count;
                        default: return 4;
                    }
                }
            }
        }

        /// <summary>
        /// One archive of the device: its number (EArchiveType), the group name the universal
        /// archive description gives it (the name UniversalConfigs.GetACByArchiveName looks for),
        /// the unit of that group, its group index, the record interval and the quantities of a
        /// record.
        /// </summary>
        public class StandInArchive
        {
            public EArchiveType Type;
            public string Name;
            public string Unit = "";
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
                return Add(group, unit, typ, 0, names);
            }

            public StandInArchive Add(string group, string unit, UniversalConfigs.Etyp typ, int info2, params string[] names)
            {
                foreach (string n in names)
                    Fields.Add(new StandInField { Name = n, Group = group, Unit = unit, Typ = typ, Info2 = info2 });
                return this;
            }

            public StandInArchive AddArray(string group, string unit, int count, params string[] names)
            {
                foreach (string n in names)
                    Fields.Add(new StandInField { Name = n, Group = group, Unit = unit, Typ = FA, Count = count });
                return this;
            }

            public int IndexOf(string name)
            {
                return Fields.FindIndex(f => f.Name == name);
            }
        }

        /// <summary>
        /// The archives this device keeps, by archive number.
        /// </summary>
        public readonly List<StandInArchive> Archives = new List<StandInArchive>();

        const UniversalConfigs.Etyp F = UniversalConfigs.Etyp.ET_float;
        const UniversalConfigs.Etyp FA = UniversalConfigs.Etyp.ET_floatArray;
        const UniversalConfigs.Etyp U16 = UniversalConfigs.Etyp.ET_u16;
        const UniversalConfigs.Etyp U8 = UniversalConfigs.Etyp.ET_u8;
        const UniversalConfigs.Etyp DT = UniversalConfigs.Etyp.ET_datetime;

        /// <summary>
        /// Event kinds of the PQ event archive (Type), as SmpArchivePQEventDB.eventTypeTable names
        /// them: a swell, a dip, an interruption.
        /// </summary>
        public const byte EventSwell = 1, EventDip = 2, EventInterruption = 3;

        /// <summary>
        /// Samples a waveform record holds per channel (one 50 Hz period) and their rate.
        /// </summary>
        public const int WaveSamples = 64;
        public const float WaveRate = 3200f;

        /// <summary>
        /// Values an event trend record holds per voltage (one RMS value a 50 Hz period, 2 s) and their rate.
        /// </summary>
        public const int TrendSamples = 100;
        public const float TrendRate = 50f;

        // The group and quantity names are those the program's readers look up: the voltage
        // events report (PQEventsReport.eplug), EN 50160 (EN50160Report.eplug), the events graph and export (ENVIS.Facade) take
        // Type/Phase/Max/Time_Start Time and Time_Duration (s, as the event's start and end give it); the station export (StationExport.eplug) U_U12, P_3P, S_3S, I_I1 and
        // T/+A_+A...; the demand report (DemandReport.eplug) P_P1..P_3P, Q_Q1..Q_3Q and, from archive 14,
        // Demand_3MD, Demand_MD1..3 with Demand_Time_*; EMC-LF (EMC_LFReport.eplug) and EN 50160 (EN50160Report.eplug) the PQ main archive's
        // Frequency_f, U_U1..3, Symmetrical Components_u2, Harmonics/THDU_THDU1..3,
        // Flicker_Pst1..3, Flicker_Plt1..3; the COMTRADE export (COMTRADEExport.eplug), the PQ trend/oscillogram
        // report (PQTrendOscilogramReport.eplug) and the oscillogram calculation (OscillogramCalculation.eplug) float-array channels with
        // Time_Time of event, Sample Rate, Skip and Samples per Period; the power analysis (PowerReport.eplug PowerCalc) and
        // DashBoard's CSV the main archive's U_avg_U1, I_avg_I1, P_avg_P1, Q_avg_Q1, f_avg_f,
        // Harmonics/THDU_avg_THDU1, Harmonics/Ufh_U_1fh, Harmonics/Pfh_avg_Pfh1... Names that cannot be
        // served, as the description carries names in code page 1250 (QUADETORConvert.encoding): the RCM
        // report's I_avg_I\u0394n (no \u0394), the angles \u03c6U/\u03c6I of the three-phase power
        // calculation (PowerReport.eplug Power3PCalc, no \u03c6; so it has no data) and DashBoard's quadrant powers
        // Q4Q_avg_Q1\u2160... (no Roman numerals).
        void CreateArchives()
        {
            Archives.Clear();
            // The main archive keeps U1..U3 and I1..I3 first with the rule the download tests read.
            Archives.Add(new StandInArchive { Type = EArchiveType.MainArchive, Name = "Main", Ic = MainArchiveIc, Interval = (int)ArcConfig.RecInterval }
                .Add("U", "V", F, "U1", "U2", "U3", "U12", "U23", "U31").Add("I", "A", F, "I1", "I2", "I3")
                .Add("P", "W", F, "P1", "P2", "P3", "3P").Add("Q", "var", F, "Q1", "Q2", "Q3", "3Q").Add("S", "VA", F, "3S")
                .Add("f", "Hz", F, "f")
                // The same quantities as interval averages (U_avg_U1, P_avg_P1+...), THD and the fundamentals, as the power
                // analysis (PowerReport.eplug) and DashBoard's CSV take them.
                .Add("U", "V", F, 1, "U1", "U2", "U3", "U12", "U23", "U31").Add("I", "A", F, 1, "I1", "I2", "I3")
                .Add("P", "W", F, 1, "P1", "P2", "P3", "3P", "P1+", "P2+", "P3+", "3P+", "P1-", "P2-", "P3-", "3P-")
                .Add("Q", "var", F, 1, "Q1", "Q2", "Q3", "3Q").Add("f", "Hz", F, 1, "f")
                .Add("Harmonics/THDU", "%", F, 1, "THDU1", "THDU2", "THDU3").Add("Harmonics/THDI", "%", F, 1, "THDI1", "THDI2", "THDI3")
                .Add("Harmonics/Ufh", "V", F, "U_1fh", "U_2fh", "U_3fh").Add("Harmonics/Ifh", "A", F, "I_1fh", "I_2fh", "I_3fh")
                .Add("Harmonics/Pfh", "W", F, 1, "Pfh1", "Pfh2", "Pfh3").Add("Harmonics/Qfh", "var", F, 1, "Qfh1", "Qfh2", "Qfh3"));
            Archives.Add(new StandInArchive { Type = EArchiveType.SProfile, Name = "SProfile", Ic = 2, Interval = 900 }
                .Add("P", "W", F, "P").Add("Q", "var", F, "Q"));
            Archives.Add(new StandInArchive { Type = EArchiveType.MProfile, Name = "MProfile", Ic = 3, Interval = 900 }
                .Add("P", "W", F, "Pmax").Add("Q", "var", F, "Qmax"));
            Archives.Add(new StandInArchive { Type = EArchiveType.LOG, Name = "Log", Ic = 4, Interval = 3600 }
                .Add("Log", "", U16, "Code"));
            // With the frequency counters (Frequency_Counters_Always...: 10 s values of the record) and the voltage harmonics
            // 1..25 (Harmonics/Uh_U1_h,1...) the Dashboard's PQ main table (ENVIS.App PanelDashboard PQMRow) takes.
            Archives.Add(new StandInArchive { Type = EArchiveType.PQMainArchive, Name = "MainPQ", Ic = 5, Interval = 600 }
                .Add("Frequency", "Hz", F, "f").Add("U", "V", F, "U1", "U2", "U3").Add("Symmetrical Components", "%", F, "u2")
                .Add("Harmonics/THDU", "%", F, "THDU1", "THDU2", "THDU3").Add("Flicker", "", F, "Pst1", "Pst2", "Pst3", "Plt1", "Plt2", "Plt3")
                .Add("Frequency", "", U16, "Counters_Above", "Counters_Bellow", "Counters_Mostly", "Counters_Always")
                .Add("Harmonics/Uh", "V", F, Enumerable.Range(0, 75).Select(k => "U" + (k / 25 + 1) + "_h," + (k % 25 + 1)).ToArray()));
            // PQ events: each record is taken when the event ends; U1res..U3res are the extreme
            // voltages of the phases, Max the extreme of the event's phase (in V, Type in the
            // archive's unit VE, as the quantity tree and the event type text take them), Duration
            // the time from Start Time to the record (in s).
            Archives.Add(new StandInArchive { Type = EArchiveType.PQEvents, Name = "PQevents", Unit = "VE", Ic = 6, Interval = 1800 }
                .Add("U", "V", F, "U1res", "U2res", "U3res").Add("Time", "", DT, "Start Time").Add("Time", "s", F, "Duration")
                .Add(null, "VE", U8, "Type", "Phase").Add(null, "V", F, "Max"));
            Archives.Add(new StandInArchive { Type = EArchiveType.JaltaroArchive, Name = "Elmeter", Ic = 7, Interval = 900 }
                .Add("T/+A", "Wh", F, "+A").Add("T/-A", "Wh", F, "-A").Add("T/+R-R", "varh", F, "+R", "-R"));
            // Waveform records: one period of each voltage and current channel.
            Archives.Add(new StandInArchive { Type = EArchiveType.VLNYArchive, Name = "GO", Ic = 8, Interval = 3600 }
                .Add("Time", "", DT, "Time of event").Add(null, "", F, "Sample Rate").Add(null, "", U16, "Skip", "Samples per Period")
                .AddArray("U", "V", WaveSamples, "U1", "U2", "U3").AddArray("I", "A", WaveSamples, "I1", "I2", "I3"));
            Archives.Add(new StandInArchive { Type = EArchiveType.MMArchive, Name = "Modbus Master", Ic = 9, Interval = 300 }
                .Add("Reg", "", U16, "Reg1", "Reg2", "Reg3", "Reg4"));
            Archives.Add(new StandInArchive { Type = EArchiveType.HistArchive, Name = "Histogram", Ic = 10, Interval = 3600 }
                .Add("Hist", "%", F, "H1", "H2", "H3", "H4", "H5", "H6", "H7", "H8", "H9", "H10")
                .Add("Demand", "W", F, "3MD", "MD1", "MD2", "MD3").Add("Demand", "", DT, "Time_3MD", "Time_MD1", "Time_MD2", "Time_MD3"));
            Archives.Add(new StandInArchive { Type = EArchiveType.UNBArchive, Name = "Unbalance", Ic = 11, Interval = 600 }
                .Add("Unb", "%", F, "UnbU", "UnbI"));
            Archives.Add(new StandInArchive { Type = EArchiveType.ELOGArchive, Name = "Event Log", Ic = 12, Interval = 2400 }
                .Add("Log", "", U16, "Code").Add("Value", "V", F, "Value"));
            // Harmonics, and an event trend that starts at the record's time (the PQ trend report's Trend charts).
            Archives.Add(new StandInArchive { Type = EArchiveType.TrendArchive, Name = "Trend", Ic = 13, Interval = 600 }
                .Add("Harm", "%", F, "H2", "H3", "H4", "H5", "H6", "H7", "H8", "H9", "H10", "H11")
                .Add("Time", "", DT, "Time of event").Add(null, "", F, "Sample Rate").AddArray("U", "V", TrendSamples, "U1", "U2", "U3"));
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
        /// follows its own slow rule of time; the PQ events are swells, dips and an interruption
        /// in turn. Time fields give their time, array fields their first sample.
        /// </summary>
        public static double FieldValue(StandInArchive a, int n, DateTime time, int i)
        {
            double hour = time.Hour + time.Minute / 60.0;
            double wave = Math.Sin(2 * Math.PI * hour / 24);
            StandInField f = a.Fields[n];
            string name = f.Name;
            switch (a.Type)
            {
                case EArchiveType.MainArchive:
                    switch (f.Group)
                    {
                        case "U":
                            if (name.Length == 2)
                                return Voltage(time, name[1] - '1') / 100.0;
                            // Line-to-line: √3 times the mean of the two phases.
                            return Math.Sqrt(3) * (Voltage(time, name[1] - '1') + Voltage(time, name[2] - '1')) / 200.0;
                        case "I":
                            return Current(time, name[1] - '1') / 1000.0;
                        case "P":
                        case "Q":
                            {
                                // All imported: nothing exported (P1-...).
                                if (name.EndsWith("-"))
                                    return 0;
                                double one = f.Group == "P" ? 2300 + 800 * wave : 500 + 200 * wave;
                                if (name.StartsWith("3"))
                                    return 3 * one + (time.Minute % 15) * 10;
                                return one + (name[1] - '1') * 50 + (time.Minute % 15) * 3;
                            }
                        case "S":
                            return 3 * Math.Sqrt(Math.Pow(2300 + 800 * wave, 2) + Math.Pow(500 + 200 * wave, 2));
                        case "Harmonics/THDU":
                            return 2.5 + wave + (name[4] - '1') * 0.1;
                        case "Harmonics/THDI":
                            return 8 + 2 * wave + (name[4] - '1') * 0.2;
                        case "Harmonics/Ufh":
                        case "Harmonics/Ifh":
                        case "Harmonics/Pfh":
                        case "Harmonics/Qfh":
                            {
                                // The fundamental of U1 (U_1fh) is U1 less its harmonics, U1 / √(1 + THDU1²); of a power
                                // (Pfh1) 99.5 % of it.
                                string q = name.Replace("_", "").Replace("fh", "");
                                double rms = FieldValue(a, a.IndexOf(q), time, i);
                                if (q[0] == 'P' || q[0] == 'Q')
                                    return 0.995 * rms;
                                double thd = FieldValue(a, a.IndexOf("THD" + q), time, i) / 100;
                                return rms / Math.Sqrt(1 + thd * thd);
                            }
                        default:
                            return 50 + 0.02 * wave;
                    }
                case EArchiveType.SProfile:
                case EArchiveType.MProfile:
                    return n == 0 ? 6900 + 1000 * wave : 1200 + 300 * wave;
                case EArchiveType.LOG:
                    return 100 + i % 7;
                case EArchiveType.PQMainArchive:
                    switch (f.Group)
                    {
                        // The record's 60 10-s frequency values all lie in both bands (f is 50 ± 0.02 Hz).
                        case "Frequency": return f.Typ == U16 ? (name == "Counters_Mostly" || name == "Counters_Always" ? 60 : 0) : 50 + 0.02 * wave;
                        case "Harmonics/Uh":
                            {
                                // h,1 the fundamental (U less its THD, as the main archive's U_1fh); h,n % of it: 1 % the 3rd,
                                // 2 % the 5th, 1.2 % the 7th, 0.3 % the other odd, 0.1 % the even orders.
                                string u = name.Substring(0, 2);
                                int h = int.Parse(name.Substring(5));
                                double thd = FieldValue(a, a.IndexOf("THD" + u), time, i) / 100;
                                double fund = FieldValue(a, a.IndexOf(u), time, i) / Math.Sqrt(1 + thd * thd);
                                return h == 1 ? fund : fund * (h == 3 ? 1 : h == 5 ? 2 : h == 7 ? 1.2 : h % 2 == 1 ? 0.3 : 0.1) / 100;
                            }
                        case "U": return 230 + 2 * wave + (name[1] - '1') * 0.5;
                        case "Symmetrical Components": return 0.8 + 0.3 * wave;
                        case "Harmonics/THDU": return 2.5 + wave + (name[4] - '1') * 0.1;
                        default: return (name.StartsWith("Pst") ? 0.4 : 0.35) + 0.1 * wave;
                    }
                case EArchiveType.PQEvents:
                    {
                        byte kind = PQEventKind(i);
                        double extreme = kind == EventDip ? 150 + 10 * (i % 5) : kind == EventSwell ? 255 + 3 * (i % 5) : 5;
                        int phase = PQEventPhase(i);
                        switch (name)
                        {
                            case "Type": return kind;
                            case "Phase": return phase;
                            case "Max": return extreme;
                            case "Start Time": return QUADETORTime.timeToMiliseconds(time.AddSeconds(-PQEventDuration(i)));
                            case "Duration": return PQEventDuration(i);
                            default:
                                // U1res..U3res: the event's phase (all three for an interruption) at the extreme.
                                return kind == EventInterruption || name[1] - '1' == phase ? extreme : 230 + wave;
                        }
                    }
                case EArchiveType.JaltaroArchive:
                    // Counters: they grow with every record.
                    return (n == 0 ? 1725.0 : n == 1 ? 40.0 : n == 2 ? 300.0 : 25.0) * (i + 1);
                case EArchiveType.VLNYArchive:
                    switch (name)
                    {
                        case "Time of event": return QUADETORTime.timeToMiliseconds(time);
                        case "Sample Rate": return WaveRate;
                        case "Skip": return 0;
                        case "Samples per Period": return WaveSamples;
                        default: return WaveSample(f, 0);
                    }
                case EArchiveType.MMArchive:
                    return (i * 4 + n) % 65536;
                case EArchiveType.HistArchive:
                    if (f.Group == "Demand")
                    {
                        // Maximum demand of the hour and when it was reached (a quarter-hour mark).
                        if (f.Typ == DT)
                            return QUADETORTime.timeToMiliseconds(time.AddMinutes(-15 * (1 + i % 3)));
                        double md = 2400 + 800 * wave;
                        return name == "3MD" ? 3 * md + 150 : md + (name[2] - '1') * 50;
                    }
                    return n == 4 ? 60 : n == 3 || n == 5 ? 15 : 2.5;
                case EArchiveType.UNBArchive:
                    return n == 0 ? 0.8 + 0.3 * wave : 4 + wave;
                case EArchiveType.ELOGArchive:
                    return n == 0 ? 200 + i % 4 : 230 + i % 10;
                case EArchiveType.TrendArchive:
                    if (name == "Time of event")
                        return QUADETORTime.timeToMiliseconds(time);
                    if (name == "Sample Rate")
                        return TrendRate;
                    return 3.0 / (n + 2) + 0.2 * wave;
                default:
                    return 230 + wave;
            }
        }

        /// <summary>
        /// Sample k of a waveform channel: a 50 Hz sine (voltages 325 V peak, currents 15 A peak),
        /// the phases 120° apart.
        /// </summary>
        public static double WaveSample(StandInField f, int k)
        {
            double peak = f.Group == "U" ? 325 : 15;
            int phase = f.Name[1] - '1';
            return peak * Math.Sin(2 * Math.PI * (k / (double)WaveSamples - phase / 3.0));
        }

        /// <summary>
        /// Value k of an event trend's voltage: 230 V (each phase 1 V above the one before), U1 dipping
        /// to 150 V for its first half second.
        /// </summary>
        public static double TrendSample(StandInField f, int k)
        {
            int phase = f.Name[1] - '1';
            return phase == 0 && k < TrendSamples / 4 ? 150 : 230 + phase;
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
        /// Phase of PQ event i: 0..2 single phases, an interruption on all three (4).
        /// </summary>
        public static int PQEventPhase(int i)
        {
            return PQEventKind(i) == EventInterruption ? 4 : i % 3;
        }

        /// <summary>
        /// Duration of PQ event i in seconds: 20 ms to 1 s for dips and swells, 2.5 s for an
        /// interruption.
        /// </summary>
        public static double PQEventDuration(int i)
        {
            if (PQEventKind(i) == EventInterruption)
                return 2.5;
            double[] d = { 0.02, 0.1, 0.3, 0.6, 1.0 };
            return d[(i / 2) % 5];
        }

        /// <summary>
        /// Time of record 0 of every archive (UTC); an erase moves it to the time of the erase.
        /// </summary>
        public int RecordCount(StandInArchive a, DateTime utcNow)
        {
            DateTime first = RecordTime(a, 0);
            if (utcNow < first)
                return 0;
            long n = (long)((utcNow - first).TotalSeconds / a.Interval) + 1;
            return (int)Math.Min(n, MainMaxRecs);
        }

        /// <summary>
        /// Record i is taken i intervals after StartUtc; the electricity meter's on the marks of its
        /// interval (the quarter hours), where a meter reads its counters and the meter chart's bars
        /// (ENVIS.Facade GrafN) begin and end.
        /// </summary>
        public DateTime RecordTime(StandInArchive a, int index)
        {
            long start = StartUtc.Ticks, interval = a.Interval * TimeSpan.TicksPerSecond;
            if (a.Type == EArchiveType.JaltaroArchive)
                start = (start + interval - 1) / interval * interval;
            return new DateTime(start, DateTimeKind.Utc).AddSeconds((double)index * a.Interval);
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
                StandInField f = a.Fields[n];
                if (f.Typ == FA)
                {
                    for (int k = 0; k < f.Count; k++)
                        rec.append_float_BE((float)(a.Type == EArchiveType.TrendArchive ? TrendSample(f, k) : WaveSample(f, k)));
                    continue;
                }
                double v = FieldValue(a, n, time, index);
                switch (f.Typ)
                {
                    case UniversalConfigs.Etyp.ET_u8: rec.append_u8((byte)v); break;
                    case UniversalConfigs.Etyp.ET_u16: rec.append_u16_BE((ushort)v); break;
                    case UniversalConfigs.Etyp.ET_datetime: rec.append_u64_BE((ulong)v); break;
                    default: rec.append_float_BE((float)v); break;
                }
            }
            return rec;
        }

        /// <summary>
        /// The universal archive description (0x74): per archive a group (its name) with a
        /// subgroup per quantity group, and the record items Length, Time and the quantities
        /// (those without a group in the archive's own group; those of them with a unit other than
        /// the archive's in a part of the own group, subgroup 0, named after the unit; a field of a
        /// group with a unit other than the group's first in a part of that subgroup, named as it).
        /// </summary>
        void CreateArchiveDescription()
        {
            UniArchive = new UniversalConfigs();
            foreach (StandInArchive a in Archives)
            {
                UniArchive.lInfoArchiveC.Add(new UniversalConfigs.InfoArchiveC(a.Ic, 0, 0, 0, 1f, a.Unit, a.Name));
                List<string> groups = new List<string>(), units = new List<string>(), parts = new List<string>();
                foreach (StandInField f in a.Fields)
                {
                    if (f.Group == null && f.Unit != a.Unit && !units.Contains(f.Unit))
                    {
                        units.Add(f.Unit);
                        UniArchive.lInfoArchiveC.Add(new UniversalConfigs.InfoArchiveC(a.Ic, 0, units.Count, 0, 1f, f.Unit, f.Unit));
                    }
                    if (f.Group != null && groups.Contains(f.Group) && f.Unit != a.Fields.Find(g => g.Group == f.Group).Unit && !parts.Contains(f.Group + "\t" + f.Unit))
                    {
                        parts.Add(f.Group + "\t" + f.Unit);
                        UniArchive.lInfoArchiveC.Add(new UniversalConfigs.InfoArchiveC(a.Ic, groups.IndexOf(f.Group) + 1, parts.Count, 0, 1f, f.Unit, f.Group));
                    }
                    if (f.Group == null || groups.Contains(f.Group))
                        continue;
                    groups.Add(f.Group);
                    UniArchive.lInfoArchiveC.Add(new UniversalConfigs.InfoArchiveC(a.Ic, groups.Count, 0, 0, 1f, f.Unit, f.Group));
                }
                AddRecordItem(a.Ic, "Length", 0, 0, UniversalConfigs.Etyp.ET_u16, 0, 0);
                AddRecordItem(a.Ic, "Time", 0, 0, UniversalConfigs.Etyp.ET_datetime, 0, 0);
                foreach (StandInField f in a.Fields)
                    AddRecordItem(a.Ic, f.Name, f.Group == null ? 0 : groups.IndexOf(f.Group) + 1, f.Group == null ? units.IndexOf(f.Unit) + 1 : parts.IndexOf(f.Group + "\t" + f.Unit) + 1, f.Typ, f.Info2, f.Count);
            }
        }

        void AddRecordItem(int ic, string name, int ics, int icss, UniversalConfigs.Etyp typ, int info2, int count)
        {
            UniversalConfigs.InfoArchiveD d = new UniversalConfigs.InfoArchiveD { name = name, ic = ic, ics = ics, icss = icss, typ = typ, info2 = info2, pb = count, zapis = true };
            UniArchive.lInfoArchiveD.Add(d);
        }
    }
}
