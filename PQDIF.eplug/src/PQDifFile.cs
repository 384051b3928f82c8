/*
 * Builds a PQDIF file from in-memory trees and writes it out. Callers fill PQDifCollection trees
 * with scalars, vectors and nested collections, then pass each tree to PQDifFile.WriteRecord in
 * file order. WriteRecord serializes the tree into a separate buffer, so links inside the body
 * start from that buffer's offset 0. It then appends a header and the body, and seeks back to
 * patch the previous header's link. The only state shared across calls is the position of the last
 * header. The target stream must therefore be seekable, and records appear in the order
 * WriteRecord is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PQDif
{
    /// <summary>
    /// Tags and identifiers of the PQDIF format (IEEE 1159.3) that the export writes. A tag names
    /// a record or an element of a collection; the ID_* values are the legal values of some tags.
    /// </summary>
    static class PQDifTags
    {
        /// <summary>First 16 bytes of every record header.</summary>
        public static readonly Guid RecordSignature = new Guid("4a111440-e49f-11cf-9900-505144494600");

        // Record tags.
        public static readonly Guid Container = new Guid("89738606-f1c3-11cf-9d89-0080c72e70a3");
        public static readonly Guid RecDataSource = new Guid("89738619-f1c3-11cf-9d89-0080c72e70a3");
        public static readonly Guid RecMonitorSettings = new Guid("b48d858c-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid RecObservation = new Guid("8973861a-f1c3-11cf-9d89-0080c72e70a3");

        // Container.
        public static readonly Guid VersionInfo = new Guid("89738607-f1c3-11cf-9d89-0080c72e70a3");
        public static readonly Guid FileName = new Guid("89738608-f1c3-11cf-9d89-0080c72e70a3");
        public static readonly Guid Creation = new Guid("89738609-f1c3-11cf-9d89-0080c72e70a3");
        public static readonly Guid LastSaved = new Guid("8973860a-f1c3-11cf-9d89-0080c72e70a3");
        public static readonly Guid TimesSaved = new Guid("8973860b-f1c3-11cf-9d89-0080c72e70a3");
        public static readonly Guid Title = new Guid("8973860d-f1c3-11cf-9d89-0080c72e70a3");
        public static readonly Guid Subject = new Guid("8973860e-f1c3-11cf-9d89-0080c72e70a3");
        public static readonly Guid Notes = new Guid("89738617-f1c3-11cf-9d89-0080c72e70a3");
        public static readonly Guid Application = new Guid("89738623-f1c3-11cf-9d89-0080c72e70a3");
        public static readonly Guid CompressionStyleID = new Guid("8973861b-f1c3-11cf-9d89-0080c72e70a3");
        public static readonly Guid CompressionAlgorithmID = new Guid("8973861c-f1c3-11cf-9d89-0080c72e70a3");

        // Data source.
        public static readonly Guid DataSourceTypeID = new Guid("b48d8581-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid VendorID = new Guid("b48d8582-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid SerialNumberDS = new Guid("b48d8585-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid VersionDS = new Guid("b48d8586-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid NameDS = new Guid("b48d8587-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid TimeZoneDS = new Guid("b48d858a-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid ChannelDefns = new Guid("b48d858d-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid OneChannelDefn = new Guid("b48d858e-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid ChannelName = new Guid("b48d8590-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid PhaseID = new Guid("b48d8591-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid GroupName = new Guid("b48d8594-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid QuantityTypeID = new Guid("b48d8592-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid QuantityMeasuredID = new Guid("c690e872-f755-11cf-9d89-0080c72e70a3");
        public static readonly Guid QuantityName = new Guid("b48d8595-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid SeriesDefns = new Guid("b48d8598-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid OneSeriesDefn = new Guid("b48d859a-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid ValueTypeID = new Guid("b48d859c-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid QuantityUnitsID = new Guid("b48d859b-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid QuantityCharacteristicID = new Guid("3d786f9e-f76e-11cf-9d89-0080c72e70a3");
        public static readonly Guid StorageMethodID = new Guid("b48d85a1-f5f5-11cf-9d89-0080c72e70a3");

        // Monitor settings.
        public static readonly Guid Effective = new Guid("62f28183-f9c4-11cf-9d89-0080c72e70a3");
        public static readonly Guid TimeInstalled = new Guid("3d786f85-f76e-11cf-9d89-0080c72e70a3");
        public static readonly Guid UseCalibration = new Guid("62f28180-f9c4-11cf-9d89-0080c72e70a3");
        public static readonly Guid UseTransducer = new Guid("62f28181-f9c4-11cf-9d89-0080c72e70a3");
        public static readonly Guid ChannelSettingsArray = new Guid("62f28182-f9c4-11cf-9d89-0080c72e70a3");
        public static readonly Guid OneChannelSetting = new Guid("3d786f9a-f76e-11cf-9d89-0080c72e70a3");
        public static readonly Guid ChannelDefnIdx = new Guid("b48d858f-f5f5-11cf-9d89-0080c72e70a3");
        public static readonly Guid NominalFrequency = new Guid("0fa118c3-cb4a-11d2-b30b-fe25cb9a1760");

        // Observation.
        public static readonly Guid ObservationName = new Guid("3d786f8a-f76e-11cf-9d89-0080c72e70a3");
        public static readonly Guid TimeCreate = new Guid("3d786f8b-f76e-11cf-9d89-0080c72e70a3");
        public static readonly Guid TimeStart = new Guid("3d786f8c-f76e-11cf-9d89-0080c72e70a3");
        public static readonly Guid TriggerMethodID = new Guid("3d786f8d-f76e-11cf-9d89-0080c72e70a3");
        public static readonly Guid ChannelInstances = new Guid("3d786f91-f76e-11cf-9d89-0080c72e70a3");
        public static readonly Guid OneChannelInst = new Guid("3d786f92-f76e-11cf-9d89-0080c72e70a3");
        public static readonly Guid SeriesInstances = new Guid("3d786f93-f76e-11cf-9d89-0080c72e70a3");
        public static readonly Guid OneSeriesInstance = new Guid("3d786f94-f76e-11cf-9d89-0080c72e70a3");
        public static readonly Guid SeriesValues = new Guid("3d786f99-f76e-11cf-9d89-0080c72e70a3");

        // Legal values.
        public static readonly Guid ID_DS_TYPE_MEASURE = new Guid("e6b51730-f747-11cf-9d89-0080c72e70a3");
        public static readonly Guid ID_VENDOR_NONE = new Guid("e6b51701-f747-11cf-9d89-0080c72e70a3");
        public static readonly Guid ID_QT_WAVEFORM = new Guid("67f6af80-f753-11cf-9d89-0080c72e70a3");
        public static readonly Guid ID_QT_VALUELOG = new Guid("67f6af82-f753-11cf-9d89-0080c72e70a3");
        public static readonly Guid ID_SERIES_VALUE_TYPE_VAL = new Guid("67f6af97-f753-11cf-9d89-0080c72e70a3");
        public static readonly Guid ID_SERIES_VALUE_TYPE_TIME = new Guid("c690e862-f755-11cf-9d89-0080c72e70a3");

        /// <summary>
        /// These are plain uint codes rather than Guids, so they go through AddUInt or AddUInts.
        /// Those store them as 4-byte UINT4 values, which always fit inside an entry.
        /// </summary>
        public const uint ID_PHASE_NONE = 0, ID_PHASE_AN = 1, ID_PHASE_BN = 2, ID_PHASE_CN = 3, ID_PHASE_NG = 4,
            ID_PHASE_AB = 5, ID_PHASE_BC = 6, ID_PHASE_CA = 7, ID_PHASE_TOTAL = 13;
        public const uint ID_QM_NONE = 0, ID_QM_VOLTAGE = 1, ID_QM_CURRENT = 2, ID_QM_POWER = 3, ID_QM_ENERGY = 4, ID_QM_TEMPERATURE = 5;
        public const uint ID_QU_NONE = 0, ID_QU_SECONDS = 2, ID_QU_VOLTS = 6, ID_QU_AMPS = 7, ID_QU_VA = 8, ID_QU_WATTS = 9,
            ID_QU_VARS = 10, ID_QU_OHMS = 11, ID_QU_HERTZ = 15, ID_QU_CELCIUS = 16, ID_QU_DEGREES = 17, ID_QU_PERCENT = 19,
            ID_QU_VARHOURS = 22, ID_QU_WATTHOURS = 23, ID_QU_VAHOURS = 24;
        public const uint ID_SERIES_METHOD_VALUES = 1;
        public const uint ID_TRIGGER_METH_NONE = 0, ID_TRIGGER_METH_PERIODIC = 2;
        public const uint ID_COMP_STYLE_NONE = 0, ID_COMP_ALG_NONE = 0;
    }

    /// <summary>Physical types of scalar and vector values (IEEE 1159.3 ID_PHYS_TYPE_*).</summary>
    enum PQDifPhysType : byte
    {
        /// <summary>
        /// The numeric value of each member is the physical-type byte written into every collection
        /// entry, so changing a number changes the file format.
        /// </summary>
        Boolean4 = 3,
        Char1 = 10,
        Integer4 = 22,
        UnsInteger4 = 32,
        Real4 = 40,
        Real8 = 41,
        Timestamp = 50,
        Guid = 60,
    }

    /// <summary>
    /// One element of a record body: a collection of further elements, a scalar or a vector, each
    /// named by its tag.
    /// </summary>
    abstract class PQDifElement
    {
        /// <summary>
        /// Written as the element-type byte of each 28-byte entry.
        /// </summary>
        public const byte TypeCollection = 1, TypeScalar = 2, TypeVector = 3;
        public Guid Tag;
        public abstract byte ElementType { get; }
        /// <summary>
        /// Collections keep 0 here, so their entries carry a physical-type byte of 0.
        /// </summary>
        public virtual byte PhysicalType => 0;
    }

    class PQDifCollection : PQDifElement
    {
        /// <summary>
        /// Order here is the order of the entries and of the linked data in the serialized
        /// collection.
        /// </summary>
        public readonly List<PQDifElement> Items = new List<PQDifElement>();
        public override byte ElementType => TypeCollection;

        public PQDifCollection(Guid tag) { Tag = tag; }

        /// <summary>
        /// Returns this collection so scalar adds can be chained. AddCollection instead returns the
        /// new child, so the caller can fill the nested level.
        /// </summary>
        public PQDifCollection Add(PQDifElement e) { Items.Add(e); return this; }
        public PQDifCollection AddCollection(Guid tag)
        {
            var c = new PQDifCollection(tag);
            Items.Add(c);
            return c;
        }
        /// <summary>
        /// A UINT4 is 4 bytes, so it is embedded in its entry rather than linked.
        /// </summary>
        public PQDifCollection AddUInt(Guid tag, uint value) => Add(new PQDifScalar(tag, PQDifPhysType.UnsInteger4, BitConverter.GetBytes(value)));
        /// <summary>
        /// The bool is stored as a 4-byte integer, 1 or 0, to match the Boolean4 physical type.
        /// </summary>
        public PQDifCollection AddBool(Guid tag, bool value) => Add(new PQDifScalar(tag, PQDifPhysType.Boolean4, BitConverter.GetBytes(value ? 1 : 0)));
        public PQDifCollection AddReal8(Guid tag, double value) => Add(new PQDifScalar(tag, PQDifPhysType.Real8, BitConverter.GetBytes(value)));
        /// <summary>
        /// ToByteArray yields 16 bytes, which exceeds the 8-byte embedding limit. Guid scalars are
        /// therefore always written as linked data after the entries.
        /// </summary>
        public PQDifCollection AddGuid(Guid tag, Guid value) => Add(new PQDifScalar(tag, PQDifPhysType.Guid, value.ToByteArray()));
        /// <summary>
        /// A time stamp is 12 bytes, so like a Guid it is linked, not embedded.
        /// </summary>
        public PQDifCollection AddTime(Guid tag, DateTime value) => Add(new PQDifScalar(tag, PQDifPhysType.Timestamp, PQDifFile.Timestamp(value)));
        /// <summary>An ASCII string is a vector of CHAR1 ending in a NUL; a null or empty text adds nothing.</summary>
        public PQDifCollection AddText(Guid tag, string value)
        {
            if (string.IsNullOrEmpty(value))
                return this;
            // The count includes the terminator, so "abc" gives 4 bytes and Count 4.
            // Encoding.ASCII turns non-ASCII characters into '?'.
            byte[] b = Encoding.ASCII.GetBytes(value + "\0");
            return Add(new PQDifVector(tag, PQDifPhysType.Char1, b.Length, b));
        }
        public PQDifCollection AddUInts(Guid tag, params uint[] values)
        {
            // Each value takes 4 bytes at offset i*4. An empty array gives a vector with Count 0
            // whose serialized form is just the 4-byte count.
            var b = new byte[values.Length * 4];
            for (int i = 0; i < values.Length; i++)
                BitConverter.GetBytes(values[i]).CopyTo(b, i * 4);
            return Add(new PQDifVector(tag, PQDifPhysType.UnsInteger4, values.Length, b));
        }
        public PQDifCollection AddReal8s(Guid tag, IList<double> values)
        {
            // Each double takes 8 bytes at offset i*8. For example, 3 values give 24 bytes, which
            // become 28 once the count prefix is added.
            var b = new byte[values.Count * 8];
            for (int i = 0; i < values.Count; i++)
                BitConverter.GetBytes(values[i]).CopyTo(b, i * 8);
            return Add(new PQDifVector(tag, PQDifPhysType.Real8, values.Count, b));
        }
        public PQDifCollection AddReal4s(Guid tag, IList<float> values)
        {
            // Same layout as AddUInts but with 4-byte floats tagged Real4.
            var b = new byte[values.Count * 4];
            for (int i = 0; i < values.Count; i++)
                BitConverter.GetBytes(values[i]).CopyTo(b, i * 4);
            return Add(new PQDifVector(tag, PQDifPhysType.Real4, values.Count, b));
        }
    }

    class PQDifScalar : PQDifElement
    {
        public readonly PQDifPhysType Type;
        /// <summary>
        /// The length of Value decides whether WriteCollection embeds the scalar (8 bytes or less)
        /// or links it.
        /// </summary>
        public readonly byte[] Value;
        public override byte ElementType => TypeScalar;
        public override byte PhysicalType => (byte)Type;
        public PQDifScalar(Guid tag, PQDifPhysType type, byte[] value) { Tag = tag; Type = type; Value = value; }
    }

    class PQDifVector : PQDifElement
    {
        public readonly PQDifPhysType Type;
        /// <summary>
        /// Count is the number of values, not bytes. WriteCollection writes it as the 4-byte prefix
        /// before Values.
        /// </summary>
        public readonly int Count;
        public readonly byte[] Values;
        public override byte ElementType => TypeVector;
        public override byte PhysicalType => (byte)Type;
        public PQDifVector(Guid tag, PQDifPhysType type, int count, byte[] values) { Tag = tag; Type = type; Count = count; Values = values; }
    }

    /// <summary>
    /// Writes PQDIF records one after another, uncompressed. Each record is a 64-byte header
    /// (signature, record tag, header size, body size, absolute link to the next record,
    /// checksum of the body, reserved) and a body holding one collection; links inside a body
    /// are relative to the start of that body. All numbers are little-endian.
    /// </summary>
    class PQDifFile : IDisposable
    {
        /// <summary>
        /// This matches the header WriteRecord emits: 16 + 16 + 4 + 4 + 4 + 4 + 16 = 64 bytes.
        /// </summary>
        public const int HeaderSize = 64;
        /// <summary>Day number of 1970-01-01 in PQDIF time stamps (EXCEL_DAYCOUNT_ADJUST of the standard).</summary>
        const int DayCountAdjust = 25569;
        static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        readonly Stream stream;
        readonly BinaryWriter writer;
        /// <summary>
        /// A value of -1 means no record has been written yet. Otherwise this holds the stream
        /// position of the previous header, whose link field is patched when the next record is
        /// appended.
        /// </summary>
        long lastHeader = -1;

        public PQDifFile(Stream stream)
        {
            this.stream = stream;
            // leaveOpen is true, so disposing this writer flushes but leaves the caller's stream
            // open.
            writer = new BinaryWriter(stream, Encoding.ASCII, true);
        }

        /// <summary>
        /// A time stamp: UINT4 days (1970-01-01 is day 25569) and REAL8 seconds since that
        /// midnight, 12 bytes. Times are taken as UTC.
        /// </summary>
        public static byte[] Timestamp(DateTime t)
        {
            var b = new byte[12];
            // The subtraction uses ticks only and ignores DateTimeKind, so a local time is encoded
            // as if it were UTC.
            double days = (t - UnixEpoch).TotalDays;
            // Floor rather than truncation keeps the seconds part non-negative before 1970. For
            // example, -0.25 days gives day -1 and 64800 seconds, while 1970-01-02 06:00 gives day
            // 1 (stored as 25570) and 21600 seconds.
            int day = (int)Math.Floor(days);
            BitConverter.GetBytes((uint)(day + DayCountAdjust)).CopyTo(b, 0);
            // The seconds come from the exact difference to that day's midnight, not from the
            // fractional part of days, which avoids extra rounding.
            BitConverter.GetBytes((t - UnixEpoch.AddDays(day)).TotalSeconds).CopyTo(b, 4);
            return b;
        }

        /// <summary>
        /// Appends one record whose body is the collection; the previous record's link is set to
        /// point at it, and this record's link stays 0 until another follows.
        /// </summary>
        public void WriteRecord(PQDifCollection body)
        {
            // The body is serialized first because its length and checksum must be known before
            // the header is written.
            byte[] data = Serialize(body);
            long pos = stream.Position;
            if (lastHeader >= 0)
            {
                // Offset 40 is past signature (16), tag (16), header size (4) and body size (4),
                // which is the next-record link field of the previous header.
                stream.Position = lastHeader + 40;
                writer.Write((int)pos);
                // Seek back to the end so the new record is appended after the previous one.
                stream.Position = pos;
            }
            writer.Write(PQDifTags.RecordSignature.ToByteArray());
            writer.Write(body.Tag.ToByteArray());
            writer.Write(HeaderSize);
            writer.Write(data.Length);
            // This record's link starts as 0 and is only overwritten if another record follows.
            writer.Write(0);
            writer.Write(Adler32(data));
            // The 16 reserved header bytes are written as zeros.
            writer.Write(new byte[16]);
            writer.Write(data);
            lastHeader = pos;
        }

        /// <summary>Adler-32 (RFC 1950) of the record body.</summary>
        public static uint Adler32(byte[] data)
        {
            // a starts at 1 and b at 0. Both stay below 65521 after each step, so uint never
            // overflows. For the single byte 0x01, a becomes 2 and b becomes 2, giving 0x00020002.
            uint a = 1, b = 0;
            foreach (byte x in data)
            {
                a = (a + x) % 65521;
                b = (b + a) % 65521;
            }
            // b fills the high 16 bits and a the low 16 bits.
            return (b << 16) | a;
        }

        static byte[] Serialize(PQDifCollection body)
        {
            using (var ms = new MemoryStream())
            {
                // Each body gets its own MemoryStream starting at 0, so every link and size
                // WriteCollection records is relative to the start of the body, including those in
                // nested collections.
                var w = new BinaryWriter(ms);
                WriteCollection(w, body);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// A collection is its count and one 28-byte entry per element (tag, element type,
        /// physical type, embedded flag, reserved byte, then either a value of up to 8 bytes or
        /// the relative link and size of the element). Linked elements follow the entries, each
        /// padded to a multiple of 4 bytes. Returns the bytes the collection took.
        /// </summary>
        static int WriteCollection(BinaryWriter w, PQDifCollection c)
        {
            var s = w.BaseStream;
            long start = s.Position;
            w.Write(c.Items.Count);
            long entries = s.Position;
            // Skips over the entry table instead of writing it, so linked data can be written
            // right after it. Each entry is filled in later once its link and size are known. The
            // count plus 28-byte entries keep the data that follows 4-byte aligned.
            s.Position += 28L * c.Items.Count;
            for (int i = 0; i < c.Items.Count; i++)
            {
                PQDifElement e = c.Items[i];
                var scalar = e as PQDifScalar;
                // Only scalars of up to 8 bytes are embedded. Collections, vectors and longer
                // scalars (Guid, time stamp) are always linked.
                bool embedded = scalar != null && scalar.Value.Length <= 8;
                // The link is the current body offset, where this element's data is about to be
                // written. Embedded elements ignore it.
                long link = s.Position;
                int size = 0;
                if (!embedded)
                {
                    if (e is PQDifCollection sub)
                        size = WriteCollection(w, sub);
                    else if (e is PQDifVector v)
                    {
                        w.Write(v.Count);
                        w.Write(v.Values);
                        // The size covers the 4-byte count prefix plus the value bytes.
                        size = 4 + v.Values.Length;
                    }
                    else
                    {
                        // Only scalars longer than 8 bytes reach this branch, since shorter ones
                        // are embedded.
                        w.Write(scalar.Value);
                        size = scalar.Value.Length;
                    }
                    // Pads with zeros to the next multiple of 4 and counts the padding in size.
                    // For example, a 13-byte text vector (4 + 9) grows to 16.
                    while ((s.Position & 3) != 0)
                    {
                        w.Write((byte)0);
                        size++;
                    }
                }
                // Remembers where linked data ends, seeks to entry i to fill it in, then returns
                // to this point so the next element's data is appended after it.
                long end = s.Position;
                s.Position = entries + 28L * i;
                w.Write(e.Tag.ToByteArray());
                w.Write(e.ElementType);
                w.Write(e.PhysicalType);
                w.Write((byte)(embedded ? 1 : 0));
                w.Write((byte)0);
                if (embedded)
                {
                    // The value is zero-padded to the 8-byte slot, so a UINT4 occupies only its
                    // first 4 bytes.
                    var v8 = new byte[8];
                    scalar.Value.CopyTo(v8, 0);
                    w.Write(v8);
                }
                else
                {
                    // Linked entries store the body-relative offset and the padded size of the
                    // data.
                    w.Write((int)link);
                    w.Write(size);
                }
                s.Position = end;
            }
            // The total covers the count, all entries and all linked data. For example, a
            // collection holding one UINT4 takes 4 + 28 = 32 bytes.
            return (int)(s.Position - start);
        }

        public void Dispose()
        {
            // Flushes buffered header and body bytes. Because the writer was built with leaveOpen,
            // the underlying stream stays open for the caller.
            writer.Flush();
            writer.Dispose();
        }
    }
}
