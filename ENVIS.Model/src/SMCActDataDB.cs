/*
 * Persists one SMC actual-data record, keyed by measurement name and time, and turns the base
 * class's raw integer fields into display values. Current and temperature fields use
 * short.MaxValue or sbyte.MaxValue as a no-value marker, reported as negative infinity, and
 * currents are stored in hundredths. fromByteArray reads either the plain 28-byte structure or a
 * 37-byte form whose prefix is an 8-byte big-endian time and a read-error count. toByteArray(true)
 * writes the longer form.
 */
using DevExpress.Xpo;

using QUADETOR.Structures;
using QUADETOR.Structures.Comar;

namespace ENVIS.Model
{
    public class SMCActDataDB : SMCActData
    {
        /// <summary>
        /// The key time is kept in UTC, as TimeLocal's conversions show.
        /// </summary>
        [Key(), Persistent()]
        public BasicDBKey key;

        public SMCConfigDB conf;

        /// <summary>
        /// Returns int.MaxValue while the read error count is within
        /// QuadetorStructure.ReadErrorCountMax, and 1 once it exceeds that limit.
        /// </summary>
        override public int GetRecordPeriod()
        {
            if (readErrorCount <= QuadetorStructure.ReadErrorCountMax)
                return int.MaxValue;
            else
                return 1;
        }

        /// <summary>
        /// A record covers one instant, so the range starts and ends at the key time.
        /// </summary>
        override public QUADETOR.Types.DateRange GetDateRange()
        {
            return new QUADETOR.Types.DateRange(key.Time, key.Time);
        }

        /// <summary>
        /// The setter turns the local value back into UTC before storing it in the key.
        /// </summary>
        [NonPersistent()]
        [QuantityDescript("record time", "s", "time")]
        public System.DateTime TimeLocal
        {
            get
            {
                return key.Time.ToLocalTime();
            }
            set
            {
                key.Time = value.ToUniversalTime();
            }
        }


        /// <summary>
        /// Converts hundredths to amperes, e.g. Idc 1234 gives 12.34. The same marker and scaling
        /// apply to every current property below.
        /// </summary>
        [QuantityDescript("Idc", "A", "Idc")]
        public float IdcC
        {
            get
            {
                if (Idc == short.MaxValue)
                    return float.NegativeInfinity;
                else
                    return Idc / 100.0f;
            }
        }

        [QuantityDescript("Iac", "A", "Iac")]
        public float IacC
        {
            get
            {
                if (Iac == short.MaxValue)
                    return float.NegativeInfinity;
                else
                    return Iac / 100.0f;
            }
        }

        [QuantityDescript("IdcAvg", "A", "Idc")]
        public float IdcAvgC
        {
            get
            {
                if (Idcavg == short.MaxValue)
                    return float.NegativeInfinity;
                else
                    return Idcavg / 100.0f;
            }
        }

        [QuantityDescript("IacAvg", "A", "Iac")]
        public float IacAvgC
        {
            get
            {
                if (Iacavg == short.MaxValue)
                    return float.NegativeInfinity;
                else
                    return Iacavg / 100.0f;
            }
        }

        [QuantityDescript("IdcAvgMax", "A", "Idc")]
        public float IdcAvgMaxC
        {
            get
            {
                if (Idcavgmax == short.MaxValue)
                    return float.NegativeInfinity;
                else
                    return Idcavgmax / 100.0f;
            }
        }
        [QuantityDescript("IdcAvgMin", "A", "Idc")]
        public float IdcAvgMinC
        {
            get
            {
                if (Idcavgmin == short.MaxValue)
                    return float.NegativeInfinity;
                else
                    return Idcavgmin / 100.0f;
            }
        }
        [QuantityDescript("IacAvgMax", "A", "Iac")]
        public float IacAvgMaxC
        {
            get
            {
                if (Iacavgmax == short.MaxValue)
                    return float.NegativeInfinity;
                else
                    return Iacavgmax / 100.0f;
            }
        }
        [QuantityDescript("IacAvgMin", "A", "Iac")]
        public float IacAvgMinC
        {
            get
            {
                if (Iacavgmin == short.MaxValue)
                    return float.NegativeInfinity;
                else
                    return Iacavgmin / 100.0f;
            }
        }
        /// <summary>
        /// Temperatures are whole degrees with no scaling; sbyte.MaxValue marks a missing value.
        /// </summary>
        [QuantityDescript("Tavg", "°C", "Temp")]
        public float TempC
        {
            get
            {
                if (Temp == sbyte.MaxValue)
                    return float.NegativeInfinity;
                else
                    return Temp;
            }
        }
        [QuantityDescript("Tmax", "°C", "Temp")]
        public float TempMaxC
        {
            get
            {
                if (Tempmax == sbyte.MaxValue)
                    return float.NegativeInfinity;
                else
                    return Tempmax;
            }
        }
        [QuantityDescript("Tmin", "°C", "Temp")]
        public float TempMinC
        {
            get
            {
                if (Tempmin == sbyte.MaxValue)
                    return float.NegativeInfinity;
                else
                    return Tempmin;
            }
        }
        /// <summary>
        /// Bit 0 of Output; Out2 below reads bit 1.
        /// </summary>
        [QuantityDescript("O1", "IO", "Output")]
        public bool Out1
        {
            get
            {
                return (Output & 0x01) > 0;
            }
        }
        [QuantityDescript("O2", "IO", "Output")]
        public bool Out2
        {
            get
            {
                return (Output & 0x02) > 0;
            }
        }
        /// <summary>
        /// The four labels and the HWError value go to QuadetorStructure.ConvertBinaryToString,
        /// which builds the text.
        /// </summary>
        [QuantityDescript("HW Error", "IO", "Status")]
        public string HWErrorC
        {
            get
            {
                string[] res = { "Checksum EPROM", "CRC EEStatus", "CRC Config", "Calibration Constant" };
                return QuadetorStructure.ConvertBinaryToString(res, HWError);
            }
        }
        /// <summary>
        /// Only bit 0 of DeviceState is tested, so any other bits still show "OK".
        /// </summary>
        [QuantityDescript("State", "IO", "Status")]
        public string DeviceStateC
        {
            get
            {
                return ((DeviceState & 1) != 0) ? "SETUP" : "OK";
            }
        }


        /// <summary>
        /// Starts at 255 and changes only through 37-byte input or the constructor that takes
        /// ReadError. GetRecordPeriod compares it with the limit.
        /// </summary>
        public byte readErrorCount = 255;
        public SMCActDataDB(DevExpress.Xpo.Session session) : base(session) { }
        /// <summary>
        /// The chained constructor runs fromByteArray first, so the Time and ReadError arguments
        /// override anything read from a 37-byte structure.
        /// </summary>
        public SMCActDataDB(ByteArray structure, SmpMeasNameDB record, SMCConfigDB config, System.DateTime Time, byte ReadError, DevExpress.Xpo.Session session)
            : this(structure, record, config, session)
        {
            key.Time = Time;
            readErrorCount = ReadError;
        }
        /// <summary>
        /// measName is set apart from parsing because fromByteArray writes only key.Time, and only
        /// for 37-byte input.
        /// </summary>
        public SMCActDataDB(ByteArray structure, SmpMeasNameDB record, SMCConfigDB config, DevExpress.Xpo.Session session)
            : base(session)
        {
            key.measName = record;
            fromByteArray(structure);
            conf = config;
        }
        /// <summary>
        /// 37 bytes are 8 time bytes, 1 error-count byte and the 28-byte base structure. Resetting
        /// counter makes reading start at byte 0, whatever the buffer was used for before.
        /// </summary>
        public override void fromByteArray(ByteArray ba)
        {
            ByteArray.checkNullAndLength(ba, "SMCActDataDB", 28, 37);
            ba.counter = 0;
            if (ba.bytes.Length == 37)
            {
                // The read time passes through QuadetorDateTimeToSqlTime before it enters the key.
                key.Time = QUADETOR.Types.QUADETORTime.QuadetorDateTimeToSqlTime(ba.read_DateTime_BE());
                readErrorCount = ba.read_u8();
            }
            // The base parser gets only the 28 bytes that follow any prefix.
            base.fromByteArray(ba.read_ByteArray(28));
        }
        public override ByteArray toByteArray(bool extended)
        {
            if (extended)
            {
                // Nine bytes hold the 8-byte time and the error count, the same prefix that
                // fromByteArray reads from 37-byte input.
                ByteArray res = new ByteArray(9);
                res.append_DateTime_BE(key.Time);
                res.append_u8(readErrorCount);
                return res + toByteArray();
            }
            return toByteArray();
        }
    }
}
