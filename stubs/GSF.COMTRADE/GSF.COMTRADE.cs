// Stand-in for GSF.COMTRADE (Grid Solutions Framework), namespace GSF.COMTRADE: writes COMTRADE (IEEE C37.111) configuration (.cfg) text and data (.dat) records, members as called by COMTRADEExport.eplug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace GSF.COMTRADE
{
    /// <summary>Format of the .dat file, as named on the .cfg file-type line.</summary>
    public enum FileType
    {
        Ascii = 0,
        Binary = 1,
        Binary32 = 2,
        Float32 = 3
    }

    /// <summary>Describes one channel for CreateSchema.</summary>
    public class ChannelMetadata
    {
    }

    /// <summary>A point in time on the .cfg time lines.</summary>
    public class Timestamp
    {
        public DateTime Value;
    }

    /// <summary>One sampling-rate line: the rate in Hz and the number of the last sample taken at it.</summary>
    public class SampleRate
    {
        public double Rate;
        public long EndSample;
    }

    /// <summary>One analog channel line of the .cfg: value = Multiplier * raw + Adder.</summary>
    public class AnalogChannel
    {
        public AnalogChannel(int version, bool targetFloatingSingle)
        {
            Multiplier = 1;
        }

        /// <summary>The channel's number as the caller counts it; the .cfg line carries the 1-based position in Schema.AnalogChannels, which the format requires.</summary>
        public int Index;
        public string Name;
        public string Units;
        public double Multiplier;
        public double Adder;
        public double MinValue;
        public double MaxValue;

        internal string ToLine(int position)
        {
            var c = CultureInfo.InvariantCulture;
            return string.Join(",", new[]
            {
                position.ToString(c),
                Field(Name), "", "", Field(Units),
                Multiplier.ToString("R", c), Adder.ToString("R", c), "0",
                Limit(MinValue), Limit(MaxValue),
                "1", "1", "P"
            });
        }

        // Commas would split the field, so they are replaced.
        private static string Field(string value)
        {
            return value == null ? "" : value.Replace(',', ';');
        }

        // min/max are integers of the raw sample range for integer data.
        private static string Limit(double value)
        {
            var c = CultureInfo.InvariantCulture;
            if (double.IsNaN(value) || double.IsInfinity(value))
                return "0";
            if (Math.Abs(value) < 2147483647d)
                return Math.Round(value).ToString("0", c);
            return value.ToString("R", c);
        }
    }

    /// <summary>The contents of a .cfg file; FileImage gives its text.</summary>
    public class Schema
    {
        internal string StationName;
        internal string DeviceID;
        internal int Version;
        internal FileType FileType;
        internal double TimeFactor;
        internal double NominalFrequency;
        internal long TotalSamples;
        internal double SamplingRate;
        internal Timestamp StartTime;
        public Timestamp TriggerTime;
        public AnalogChannel[] AnalogChannels;
        public SampleRate[] SampleRates;

        public Schema()
        {
            AnalogChannels = new AnalogChannel[0];
            TimeFactor = 1;
            Version = 1999;
        }

        /// <summary>The .cfg text (IEEE C37.111 layout, CR LF line ends).</summary>
        public string FileImage
        {
            get
            {
                var c = CultureInfo.InvariantCulture;
                var sb = new StringBuilder();
                int analogs = AnalogChannels == null ? 0 : AnalogChannels.Length;

                sb.Append(Text(StationName)).Append(',').Append(Text(DeviceID)).Append(',').Append(Version.ToString(c)).Append("\r\n");
                sb.Append(analogs.ToString(c)).Append(',').Append(analogs.ToString(c)).Append("A,0D\r\n");
                for (int i = 0; i < analogs; i++)
                    sb.Append(AnalogChannels[i].ToLine(i + 1)).Append("\r\n");

                sb.Append(NominalFrequency.ToString("R", c)).Append("\r\n");

                // With no rate segments the single line "0,<last sample>" says the samples carry
                // their own time stamps (or the one rate given to CreateSchema).
                if (SampleRates != null && SampleRates.Length > 0)
                {
                    sb.Append(SampleRates.Length.ToString(c)).Append("\r\n");
                    foreach (var rate in SampleRates)
                        sb.Append(rate.Rate.ToString("R", c)).Append(',').Append(rate.EndSample.ToString(c)).Append("\r\n");
                }
                else if (SamplingRate > 0)
                {
                    sb.Append("1\r\n");
                    sb.Append(SamplingRate.ToString("R", c)).Append(',').Append(TotalSamples.ToString(c)).Append("\r\n");
                }
                else
                {
                    sb.Append("0\r\n");
                    sb.Append("0,").Append(TotalSamples.ToString(c)).Append("\r\n");
                }

                DateTime start = StartTime == null ? DateTime.MinValue : StartTime.Value;
                DateTime trigger = TriggerTime == null ? start : TriggerTime.Value;
                sb.Append(Writer.FormatTime(start)).Append("\r\n");
                sb.Append(Writer.FormatTime(trigger)).Append("\r\n");

                sb.Append(Writer.FileTypeName(FileType)).Append("\r\n");
                sb.Append(TimeFactor.ToString("R", c)).Append("\r\n");

                return sb.ToString();
            }
        }

        private static string Text(string value)
        {
            return value == null ? "" : value.Replace(',', ';').Replace("\r", " ").Replace("\n", " ");
        }
    }

    /// <summary>Makes a Schema and writes .dat records (sample number, time stamp, analog values) to it.</summary>
    public static class Writer
    {
        public static Schema CreateSchema(List<ChannelMetadata> metadata, string stationName, string deviceID, DateTime dataStartTime, long sampleCount, int version, FileType fileType, double timeFactor, double samplingRate, double nominalFrequency, bool includeFracSecDefinition)
        {
            return new Schema
            {
                StationName = stationName,
                DeviceID = deviceID,
                Version = version,
                FileType = fileType,
                TimeFactor = timeFactor <= 0 ? 1 : timeFactor,
                SamplingRate = samplingRate,
                NominalFrequency = nominalFrequency,
                TotalSamples = sampleCount,
                StartTime = new Timestamp { Value = dataStartTime },
                TriggerTime = new Timestamp { Value = dataStartTime }
            };
        }

        public static void WriteNextRecordAscii(StreamWriter output, Schema schema, DateTime timestamp, double[] values, uint sample, bool injectFracSecValue, ushort fracSecValue)
        {
            var c = CultureInfo.InvariantCulture;
            var sb = new StringBuilder();
            sb.Append(sample.ToString(c)).Append(',').Append(TimeOffset(schema, timestamp).ToString(c));
            var channels = schema.AnalogChannels;
            for (int i = 0; i < channels.Length; i++)
            {
                sb.Append(',');
                double raw = Raw(channels[i], values[i]);
                // A missing value is 99999 in the 1999 layout and an empty field in later ones.
                if (double.IsNaN(raw) || double.IsInfinity(raw))
                    sb.Append(schema.Version <= 1999 ? "99999" : "");
                else
                    sb.Append(raw.ToString("R", c));
            }
            output.Write(sb.ToString());
            output.Write("\r\n");
        }

        public static void WriteNextRecordBinary(Stream output, Schema schema, DateTime timestamp, double[] values, uint sample, bool injectFracSecValue, ushort fracSecValue)
        {
            var channels = schema.AnalogChannels;
            var buffer = new byte[8 + 2 * channels.Length];
            WriteHeader(buffer, schema, timestamp, sample);
            for (int i = 0; i < channels.Length; i++)
            {
                double raw = Math.Round(Raw(channels[i], values[i]));
                // 0x8000 marks a missing value.
                short v = double.IsNaN(raw) ? short.MinValue : (short)Math.Max(-32767, Math.Min(32767, raw));
                Array.Copy(BitConverter.GetBytes(v), 0, buffer, 8 + 2 * i, 2);
            }
            output.Write(buffer, 0, buffer.Length);
        }

        public static void WriteNextRecordBinary32(Stream output, Schema schema, DateTime timestamp, double[] values, uint sample, bool injectFracSecValue, ushort fracSecValue)
        {
            var channels = schema.AnalogChannels;
            var buffer = new byte[8 + 4 * channels.Length];
            WriteHeader(buffer, schema, timestamp, sample);
            for (int i = 0; i < channels.Length; i++)
            {
                double raw = Math.Round(Raw(channels[i], values[i]));
                // 0x80000000 marks a missing value.
                int v = double.IsNaN(raw) ? int.MinValue : (int)Math.Max(-2147483647d, Math.Min(2147483647d, raw));
                Array.Copy(BitConverter.GetBytes(v), 0, buffer, 8 + 4 * i, 4);
            }
            output.Write(buffer, 0, buffer.Length);
        }

        public static void WriteNextRecordFloat32(Stream output, Schema schema, DateTime timestamp, double[] values, uint sample, bool injectFracSecValue, ushort fracSecValue)
        {
            var channels = schema.AnalogChannels;
            var buffer = new byte[8 + 4 * channels.Length];
            WriteHeader(buffer, schema, timestamp, sample);
            for (int i = 0; i < channels.Length; i++)
                Array.Copy(BitConverter.GetBytes((float)Raw(channels[i], values[i])), 0, buffer, 8 + 4 * i, 4);
            output.Write(buffer, 0, buffer.Length);
        }

        // Sample number and time stamp, both 32-bit little-endian.
        private static void WriteHeader(byte[] buffer, Schema schema, DateTime timestamp, uint sample)
        {
            Array.Copy(BitConverter.GetBytes(sample), 0, buffer, 0, 4);
            Array.Copy(BitConverter.GetBytes((uint)TimeOffset(schema, timestamp)), 0, buffer, 4, 4);
        }

        // Microseconds since the schema's start time, in units of the time factor.
        private static long TimeOffset(Schema schema, DateTime timestamp)
        {
            DateTime start = schema.StartTime == null ? timestamp : schema.StartTime.Value;
            double us = (timestamp - start).Ticks / 10d;
            double factor = schema.TimeFactor <= 0 ? 1 : schema.TimeFactor;
            return Math.Max(0L, (long)Math.Round(us / factor));
        }

        // The stored value for a physical value: (value - b) / a.
        private static double Raw(AnalogChannel channel, double value)
        {
            double a = channel.Multiplier == 0 ? 1 : channel.Multiplier;
            return (value - channel.Adder) / a;
        }

        internal static string FormatTime(DateTime time)
        {
            return time.ToString("dd'/'MM'/'yyyy,HH':'mm':'ss.ffffff", CultureInfo.InvariantCulture);
        }

        internal static string FileTypeName(FileType fileType)
        {
            switch (fileType)
            {
                case FileType.Binary: return "BINARY";
                case FileType.Binary32: return "BINARY32";
                case FileType.Float32: return "FLOAT32";
                default: return "ASCII";
            }
        }
    }
}
