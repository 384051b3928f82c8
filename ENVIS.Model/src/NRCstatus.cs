/*
 * Maps the binary NRC status and config records onto DevExpress XPO persistent objects and exposes
 * their packed fields as typed, display-ready properties. NRCstatusDB parses a 14-, 23- or 47-byte
 * buffer in fromByteArray and writes the same layouts back in toByteArray(bool), with an optional
 * header carrying the record time and read-error count and an optional tail of four counters and
 * two analog values. The record is keyed by measurement name plus time, so both must be set before
 * it is saved. The bit and state properties, GetInputs and GetOutputs all decode the base class's
 * Inputs, Outputs, State and HWError fields, and GetInputs/GetOutputs need key.measName to reach
 * an identification object. NRCConfigDB, the non-persistent NRCstatusDB_NP variant and
 * QuantityConfig are thin XPO wrappers.
 */
using System;
using System.Collections.Generic;
using QUADETOR.Structures;
using QUADETOR.Lib.Communication.Remoting;
using QUADETOR.Types;
using QUADETOR.Lib;
using QUADETOR.Structures.NRC;
using QUADETOR.Structures.Osiris;

namespace ENVIS.Model
{
    /// <summary>
    /// Status record stored per measurement name and time; extends the base status with a
    /// timestamped header and the optional counter/analog tail.
    /// </summary>
    public class NRCstatusDB : NRCstatus
    {
        /// <summary>
        /// Composite key: measName comes from the constructor, Time from the parsed header, the
        /// six-argument constructor or TimeLocal, and it also feeds GetDateRange.
        /// </summary>
        [DevExpress.Xpo.KeyAttribute]
        [DevExpress.Xpo.PersistentAttribute]
        public BasicDBKey key;
        /// <summary>
        /// Starts at byte.MaxValue and keeps that value unless a header of at least 23 bytes is
        /// parsed or the six-argument constructor supplies one.
        /// </summary>
        public byte readErrorCount = byte.MaxValue;
        /// <summary>
        /// A count at or below QuadetorStructure.ReadErrorCountMax yields int.MaxValue; any higher
        /// count yields 1.
        /// </summary>
        public override int GetRecordPeriod()
        {
            if (readErrorCount <= QUADETOR.Structures.QuadetorStructure.ReadErrorCountMax)
            {
                return int.MaxValue;
            }
            else
            {
                return 1;
            }
        }
        /// <summary>
        /// The record describes one instant, so the range starts and ends at key.Time.
        /// </summary>
        public override QUADETOR.Types.DateRange GetDateRange()
        {
            return new QUADETOR.Types.DateRange(key.Time, key.Time);
        }
        /// <summary>
        /// Configuration passed in at construction; nothing in this class reads it.
        /// </summary>
        public NRCConfigDB conf;
        /// <summary>
        /// measName is set before parsing, and parsing may overwrite key.Time and readErrorCount,
        /// so the key is complete only when the buffer has the 23- or 47-byte form.
        /// </summary>
        public NRCstatusDB(QUADETOR.Structures.ByteArray structure, SmpMeasNameDB record, NRCConfigDB config, DevExpress.Xpo.Session session)
            : base(session)
        {
            key.measName = record;
            this.fromByteArray(structure);
            conf = config;
        }
        public NRCstatusDB(DevExpress.Xpo.Session session) : base(session) { }
        /// <summary>
        /// Runs the parsing constructor first and then assigns Time and ReadError, so these
        /// arguments override any header values parsed from the buffer.
        /// </summary>
        public NRCstatusDB(QUADETOR.Structures.ByteArray structure, SmpMeasNameDB record, NRCConfigDB config, DateTime Time, byte ReadError, DevExpress.Xpo.Session session)
            : this(structure, record, config, session)
        {
            key.Time = Time;
            readErrorCount = ReadError;
        }
        /// <summary>
        /// Layout: optional 9-byte header (8-byte big-endian date plus 1 error-count byte), then 14
        /// base bytes, then an optional 24-byte tail. 9 + 14 = 23 and 23 + 4×4 + 2×4 = 47, which
        /// are the lengths passed to the check besides 14.
        /// </summary>
        public override void fromByteArray(QUADETOR.Structures.ByteArray ba)
        {
            ByteArray.checkNullAndLength(ba, "NRCstatusDB", 14, 23, 47);
            // Reading begins at offset 0, regardless of the position the caller's buffer was left
            // at.
            ba.counter = 0;
            // Any length of 23 or more has the header. A 14-byte buffer skips it and leaves
            // key.Time and readErrorCount unchanged.
            bool extended = (ba.bytes.Length >= 23);
            bool extendedMeasuring = (ba.bytes.Length == 47);
            if (extended)
            {
                key.Time = QUADETOR.Types.QUADETORTime.QuadetorDateTimeToSqlTime(ba.read_DateTime_BE());
                readErrorCount = ba.read_u8();
            }

            // After the optional header the counter points at the base block, which is cut out as
            // its own 14-byte array for the base parser.
            base.fromByteArray(ba.read_ByteArray(14));
            // Only the full 47-byte form has the tail. Otherwise the counters stay at
            // uint.MaxValue and the analogs at NaN, which the NullValue attributes below treat as
            // empty.
            if (extendedMeasuring)
            {
                ICounter1 = ba.read_u32_BE();
                ICounter2 = ba.read_u32_BE();
                ICounter3 = ba.read_u32_BE();
                ICounter4 = ba.read_u32_BE();

                Analog1 = ba.read_float_BE();
                Analog2 = ba.read_float_BE();
            }
        }
        /// <summary>
        /// With extended set, writes the header, then the base bytes, then the tail only when at
        /// least one counter or analog value is set. Without it, returns just the base encoding.
        /// </summary>
        public override QUADETOR.Structures.ByteArray toByteArray(bool extended)
        {
            if (extended)
            {
                ByteArray rv = new ByteArray(1 + 8);
                rv.append_DateTime_BE(key.Time);
                rv.append_u8(readErrorCount);

                // Every tail value still holds its "no value" marker, so the tail is left out.
                // float.IsNaN is needed because NaN never compares equal to NaN.
                if (ICounter1 == uint.MaxValue && ICounter2 == uint.MaxValue && ICounter3 == uint.MaxValue && ICounter4 == uint.MaxValue && float.IsNaN(Analog1) && float.IsNaN(Analog2))
                {
                    return rv + this.toByteArray();
                }
                // Capacity 24 is four 4-byte counters plus two 4-byte floats, in the same order
                // fromByteArray reads them.
                ByteArray rv2 = new ByteArray(24);
                rv2.append_u32_BE(ICounter1);
                rv2.append_u32_BE(ICounter2);
                rv2.append_u32_BE(ICounter3);
                rv2.append_u32_BE(ICounter4);
                rv2.append_float_BE(Analog1);
                rv2.append_float_BE(Analog2);
                return rv + this.toByteArray() + rv2;

            }
            else
            {
                return this.toByteArray();
            }
        }

        /// <summary>
        /// key.Time is kept in UTC. This unmapped property converts to local time when read and
        /// back to UTC when written.
        /// </summary>
        [DevExpress.Xpo.NonPersistentAttribute]
        [QuantityDescript("record time", "s", "time")]
        public DateTime TimeLocal
        {
            get { return key.Time.ToLocalTime(); }
            set { key.Time = value.ToUniversalTime(); }
        }
        /// <summary>
        /// Each In property tests bit n-1 of Inputs. For example I10 uses mask 0x0200 (bit 9), so
        /// Inputs = 0x0201 gives I1 and I10 true.
        /// </summary>
        [QuantityDescript("I1", "IO", "Input")]
        public bool I1 { get { return (this.Inputs & 0x0001) != 0; } }
        [QuantityDescript("I2", "IO", "Input")]
        public bool I2 { get { return (this.Inputs & 0x0002) != 0; } }
        [QuantityDescript("I3", "IO", "Input")]
        public bool I3 { get { return (this.Inputs & 0x0004) != 0; } }
        [QuantityDescript("I4", "IO", "Input")]
        public bool I4 { get { return (this.Inputs & 0x0008) != 0; } }
        [QuantityDescript("I5", "IO", "Input")]
        public bool I5 { get { return (this.Inputs & 0x0010) != 0; } }
        [QuantityDescript("I6", "IO", "Input")]
        public bool I6 { get { return (this.Inputs & 0x0020) != 0; } }
        [QuantityDescript("I7", "IO", "Input")]
        public bool I7 { get { return (this.Inputs & 0x0040) != 0; } }
        [QuantityDescript("I8", "IO", "Input")]
        public bool I8 { get { return (this.Inputs & 0x0080) != 0; } }
        [QuantityDescript("I9", "IO", "Input")]
        public bool I9 { get { return (this.Inputs & 0x0100) != 0; } }
        [QuantityDescript("I10", "IO", "Input")]
        public bool I10 { get { return (this.Inputs & 0x0200) != 0; } }
        [QuantityDescript("I11", "IO", "Input")]
        public bool I11 { get { return (this.Inputs & 0x0400) != 0; } }
        [QuantityDescript("I12", "IO", "Input")]
        public bool I12 { get { return (this.Inputs & 0x0800) != 0; } }
        [QuantityDescript("I13", "IO", "Input")]
        public bool I13 { get { return (this.Inputs & 0x1000) != 0; } }
        [QuantityDescript("I14", "IO", "Input")]
        public bool I14 { get { return (this.Inputs & 0x2000) != 0; } }
        [QuantityDescript("I15", "IO", "Input")]
        public bool I15 { get { return (this.Inputs & 0x4000) != 0; } }
        [QuantityDescript("I16", "IO", "Input")]
        public bool I16 { get { return (this.Inputs & 0x8000) != 0; } }
        [QuantityDescript("I17", "IO", "Input")]
        public bool I17 { get { return (this.Inputs & 0x010000) != 0; } }
        [QuantityDescript("I18", "IO", "Input")]
        public bool I18 { get { return (this.Inputs & 0x020000) != 0; } }
        [QuantityDescript("I19", "IO", "Input")]
        public bool I19 { get { return (this.Inputs & 0x040000) != 0; } }
        [QuantityDescript("I20", "IO", "Input")]
        public bool I20 { get { return (this.Inputs & 0x080000) != 0; } }
        [QuantityDescript("I21", "IO", "Input")]
        public bool I21 { get { return (this.Inputs & 0x100000) != 0; } }
        [QuantityDescript("I22", "IO", "Input")]
        public bool I22 { get { return (this.Inputs & 0x200000) != 0; } }
        [QuantityDescript("I23", "IO", "Input")]
        public bool I23 { get { return (this.Inputs & 0x400000) != 0; } }
        [QuantityDescript("I24", "IO", "Input")]
        public bool I24 { get { return (this.Inputs & 0x800000) != 0; } }
        [QuantityDescript("I25", "IO", "Input")]
        public bool I25 { get { return (this.Inputs & 0x1000000) != 0; } }
        [QuantityDescript("I26", "IO", "Input")]
        public bool I26 { get { return (this.Inputs & 0x2000000) != 0; } }
        [QuantityDescript("I27", "IO", "Input")]
        public bool I27 { get { return (this.Inputs & 0x4000000) != 0; } }
        [QuantityDescript("I28", "IO", "Input")]
        public bool I28 { get { return (this.Inputs & 0x8000000) != 0; } }
        [QuantityDescript("I29", "IO", "Input")]
        public bool I29 { get { return (this.Inputs & 0x10000000) != 0; } }
        [QuantityDescript("I30", "IO", "Input")]
        public bool I30 { get { return (this.Inputs & 0x20000000) != 0; } }
        [QuantityDescript("I31", "IO", "Input")]
        public bool I31 { get { return (this.Inputs & 0x40000000) != 0; } }
        [QuantityDescript("I32", "IO", "Input")]
        public bool I32 { get { return (this.Inputs & 0x80000000) != 0; } }

        /// <summary>
        /// Each On property tests bit n-1 of Outputs, with the same mapping as the inputs: O32
        /// tests the top bit 0x80000000.
        /// </summary>
        [QuantityDescript("O1", "IO", "Output")]
        public bool O1 { get { return (this.Outputs & 0x0001) != 0; } }
        [QuantityDescript("O2", "IO", "Output")]
        public bool O2 { get { return (this.Outputs & 0x0002) != 0; } }
        [QuantityDescript("O3", "IO", "Output")]
        public bool O3 { get { return (this.Outputs & 0x0004) != 0; } }
        [QuantityDescript("O4", "IO", "Output")]
        public bool O4 { get { return (this.Outputs & 0x0008) != 0; } }
        [QuantityDescript("O5", "IO", "Output")]
        public bool O5 { get { return (this.Outputs & 0x0010) != 0; } }
        [QuantityDescript("O6", "IO", "Output")]
        public bool O6 { get { return (this.Outputs & 0x0020) != 0; } }
        [QuantityDescript("O7", "IO", "Output")]
        public bool O7 { get { return (this.Outputs & 0x0040) != 0; } }
        [QuantityDescript("O8", "IO", "Output")]
        public bool O8 { get { return (this.Outputs & 0x0080) != 0; } }
        [QuantityDescript("O9", "IO", "Output")]
        public bool O9 { get { return (this.Outputs & 0x0100) != 0; } }
        [QuantityDescript("O10", "IO", "Output")]
        public bool O10 { get { return (this.Outputs & 0x0200) != 0; } }
        [QuantityDescript("O11", "IO", "Output")]
        public bool O11 { get { return (this.Outputs & 0x0400) != 0; } }
        [QuantityDescript("O12", "IO", "Output")]
        public bool O12 { get { return (this.Outputs & 0x0800) != 0; } }
        [QuantityDescript("O13", "IO", "Output")]
        public bool O13 { get { return (this.Outputs & 0x1000) != 0; } }
        [QuantityDescript("O14", "IO", "Output")]
        public bool O14 { get { return (this.Outputs & 0x2000) != 0; } }
        [QuantityDescript("O15", "IO", "Output")]
        public bool O15 { get { return (this.Outputs & 0x4000) != 0; } }
        [QuantityDescript("O16", "IO", "Output")]
        public bool O16 { get { return (this.Outputs & 0x8000) != 0; } }
        [QuantityDescript("O17", "IO", "Output")]
        public bool O17 { get { return (this.Outputs & 0x010000) != 0; } }
        [QuantityDescript("O18", "IO", "Output")]
        public bool O18 { get { return (this.Outputs & 0x020000) != 0; } }
        [QuantityDescript("O19", "IO", "Output")]
        public bool O19 { get { return (this.Outputs & 0x040000) != 0; } }
        [QuantityDescript("O20", "IO", "Output")]
        public bool O20 { get { return (this.Outputs & 0x080000) != 0; } }
        [QuantityDescript("O21", "IO", "Output")]
        public bool O21 { get { return (this.Outputs & 0x100000) != 0; } }
        [QuantityDescript("O22", "IO", "Output")]
        public bool O22 { get { return (this.Outputs & 0x200000) != 0; } }
        [QuantityDescript("O23", "IO", "Output")]
        public bool O23 { get { return (this.Outputs & 0x400000) != 0; } }
        [QuantityDescript("O24", "IO", "Output")]
        public bool O24 { get { return (this.Outputs & 0x800000) != 0; } }
        [QuantityDescript("O25", "IO", "Output")]
        public bool O25 { get { return (this.Outputs & 0x1000000) != 0; } }
        [QuantityDescript("O26", "IO", "Output")]
        public bool O26 { get { return (this.Outputs & 0x2000000) != 0; } }
        [QuantityDescript("O27", "IO", "Output")]
        public bool O27 { get { return (this.Outputs & 0x4000000) != 0; } }
        [QuantityDescript("O28", "IO", "Output")]
        public bool O28 { get { return (this.Outputs & 0x8000000) != 0; } }
        [QuantityDescript("O29", "IO", "Output")]
        public bool O29 { get { return (this.Outputs & 0x10000000) != 0; } }
        [QuantityDescript("O30", "IO", "Output")]
        public bool O30 { get { return (this.Outputs & 0x20000000) != 0; } }
        [QuantityDescript("O31", "IO", "Output")]
        public bool O31 { get { return (this.Outputs & 0x40000000) != 0; } }
        [QuantityDescript("O32", "IO", "Output")]
        public bool O32 { get { return (this.Outputs & 0x80000000) != 0; } }

        /// <summary>
        /// The backing field starts at uint.MaxValue. Through the NullValue attribute XPO stores
        /// that value as a database NULL, and toByteArray checks the same marker.
        /// </summary>
        private uint _ICounter1 = uint.MaxValue;
        [QuantityDescript("Ic1", "", "Counters")]
        [DevExpress.Xpo.NullValue(uint.MaxValue)]
        public uint ICounter1 { get => _ICounter1; set => _ICounter1 = value; }

        private uint _ICounter2 = uint.MaxValue;
        [QuantityDescript("Ic2", "", "Counters")]
        [DevExpress.Xpo.NullValue(uint.MaxValue)]
        public uint ICounter2 { get => _ICounter2; set => _ICounter2 = value; }

        private uint _ICounter3 = uint.MaxValue;
        [QuantityDescript("Ic3", "", "Counters")]
        [DevExpress.Xpo.NullValue(uint.MaxValue)]
        public uint ICounter3 { get => _ICounter3; set => _ICounter3 = value; }

        private uint _ICounter4 = uint.MaxValue;
        [QuantityDescript("Ic4", "", "Counters")]
        [DevExpress.Xpo.NullValue(uint.MaxValue)]
        public uint ICounter4 { get => _ICounter4; set => _ICounter4 = value; }

        /// <summary>
        /// NaN marks "no analog value" and is mapped to NULL by its NullValue attribute, like the
        /// uint.MaxValue default of the counters.
        /// </summary>
        private float _Analog1 = float.NaN;
        [QuantityDescript("Analog1", "", "Analog")]
        [DevExpress.Xpo.NullValue(float.NaN)]
        public float Analog1 { get => _Analog1; set => _Analog1 = value; }

        private float _Analog2 = float.NaN;
        [QuantityDescript("Analog2", "", "Analog")]
        [DevExpress.Xpo.NullValue(float.NaN)]
        public float Analog2 { get => _Analog2; set => _Analog2 = value; }

        /// <summary>
        /// Builds the error text from HWError with ConvertBinaryToString, passing the four labels
        /// in this order.
        /// </summary>
        [QuantityDescript("HW Error", "IO", "Status")]
        public string HWErrorC => QUADETOR.Structures.QuadetorStructure.ConvertBinaryToString(new string[] { "Checksum EPROM", "RAM", "Checksum SEEPROM", "Calibration Constant" }, this.HWError);
        /// <summary>
        /// Comma-separated text: the low nibble of State chooses at most one mode name, and the
        /// high nibble adds one flag name per set bit.
        /// </summary>
        [QuantityDescript("State", "IO", "Status")]
        public string StateC
        {
            get
            {
                string rv = "";
                // Only modes 0, 1, 6, 7 and 15 have names. Any other low nibble adds nothing, so
                // State 0x02 gives an empty string.
                switch (State & 0x0F)
                {
                    case 0:
                        rv += "INIT,"; break;
                    case 1:
                        rv += "TEST,"; break;
                    case 6:
                        rv += "IO,"; break;
                    case 7:
                        rv += "RCC,"; break;
                    case 15:
                        rv += "MANUAL,"; break;
                    default:
                        break;
                }
                if ((State & 0x10) != 0) rv += "NO_COMMAND,";
                if ((State & 0x20) != 0) rv += "ALARM,";
                if ((State & 0x40) != 0) rv += "EXTFULLSTATUS,";
                if ((State & 0x80) != 0) rv += "OUTPUTSOFF,";
                // Drops the trailing comma. For example State 0x27 builds "RCC,ALARM," and returns
                // "RCC,ALARM".
                if (rv.Length > 1 && rv[rv.Length - 1] == ',') rv = rv.Remove(rv.Length - 1);
                return rv;
            }
        }
        /// <summary>
        /// Element i is bit i of Inputs, taken lowest bit first, so element 0 matches I1. The array
        /// length is the device's input count, capped at 32 because Inputs has only 32 bits.
        /// </summary>
        public bool[] GetInputs()
        {
            // Requires key.measName.identifyDB.Identifycation to be a CIdentificationI, otherwise
            // the cast throws. A count of zero yields an empty array.
            int max = ((CIdentificationI)key.measName.identifyDB.Identifycation).GetMaxInput();
            if (max > 32) max = 32;
            bool[] rv = new bool[max];
            uint inputsb = Inputs;
            for (int i = 0; i < max; i++)
            {
                rv[i] = (inputsb & 0x01) == 0x01;
                inputsb >>= 1;
            }
            return rv;
        }
        /// <summary>
        /// Same decoding as GetInputs, applied to Outputs and sized by GetMaxOutputs, also capped
        /// at 32.
        /// </summary>
        public bool[] GetOutputs()
        {
            int max = ((CIdentificationI)key.measName.identifyDB.Identifycation).GetMaxOutputs();
            if (max > 32) max = 32;
            bool[] rv = new bool[max];
            uint outputsb = Outputs;
            for (int i = 0; i < max; i++)
            {
                rv[i] = (outputsb & 0x01) == 0x01;
                outputsb >>= 1;
            }
            return rv;
        }
    }
    /// <summary>
    /// Persistent configuration record; the data constructor fills the fields by handing the buffer
    /// to fromByteArray.
    /// </summary>
    public class NRCConfigDB : NRCconfig
    {
        public NRCConfigDB(DevExpress.Xpo.Session session) : base(session) { }

        public NRCConfigDB(QUADETOR.Structures.ByteArray data, DevExpress.Xpo.Session session) : base(session) { this.fromByteArray(data); }
        private int _Id;
        /// <summary>
        /// KeyAttribute(true) makes XPO generate Id on save, so a new object needs no Id set.
        /// </summary>
        [DevExpress.Xpo.KeyAttribute(true)]
        public int Id { get => _Id; set => _Id = value; }
    }
    /// <summary>
    /// Parses exactly like NRCstatusDB, but the NonPersistent attribute means XPO does not map it
    /// to its own table. Only the four-argument parsing constructor and the session constructor are
    /// exposed.
    /// </summary>
    [DevExpress.Xpo.NonPersistentAttribute]
    public class NRCstatusDB_NP : NRCstatusDB
    {
        public NRCstatusDB_NP(QUADETOR.Structures.ByteArray structure, SmpMeasNameDB record, NRCConfigDB config, DevExpress.Xpo.Session session)
            : base(structure, record, config, session) { }
        public NRCstatusDB_NP(DevExpress.Xpo.Session session) : base(session) { }
    }

    /// <summary>
    /// Lightweight XPO object with three plain public fields. XPLiteObject omits the extra service
    /// columns of XPObject.
    /// </summary>
    public class QuantityConfig : DevExpress.Xpo.XPLiteObject
    {
        public string Quanitity;
        public string Unit;
        public float Multiplier;
	}
}
