/*
 * Holds a device clock reading in two encodings. The tagged form starts with the 16-bit value
 * 0x0001, then a big-endian date and, when the buffer has at least 18 bytes, a 64-bit runtime. The
 * date part is kept in _deviceDate, which deviceDateUTC rebuilds on each set and parses on each
 * get; toByteArray returns those stored bytes without the runtime. The six-byte packed-BCD form is
 * read by the four-argument-free SMY constructor into time and written from time by
 * toByteArray_SMY.
 */
using System;
using DevExpress.Xpo;
using QUADETOR.Communication;
using QUADETOR.Structures;

namespace QUADETOR.Types
{
    public class SmpRTCTime : QuadetorStructure
    {
        public ulong deviceRuntTimeNs;
        private byte[] _deviceDate;
        public DateTime time = DateTime.Now;

        public SmpRTCTime()
        {
        }

        public SmpRTCTime(ByteArray structure, Session session)
            : base(session)
        {
            fromByteArray(structure);
        }

        public SmpRTCTime(ByteArray structure)
        {
            fromByteArray(structure);
        }

        public SmpRTCTime(ByteArray ba, bool SMY)
        {
            // Any length other than six is rejected before reading; BCD fields that do not form a
            // real date make the DateTime constructor throw.
            if (ba.bytes.Length != 6) throw new InvalidStructureException("QUADETOR time", ba);
            int year = ba.read_u8();
            int month = ba.read_u8();
            int day = ba.read_u8();
            int hour = ba.read_u8();
            int min = ba.read_u8();
            int sec = ba.read_u8();
            this.time = new DateTime(BCD(year) + 2000, BCD(month), BCD(day), BCD(hour), BCD(min), BCD(sec));
        }

        /// <summary>
        /// Packed BCD to decimal: 0x23 gives 3 + 2*10 = 23.
        /// </summary>
        public int BCD(int a)
        {
            return (a & 0x0F) + ((a & 0xF0) >> 4) * 10;
        }

        /// <summary>
        /// Decimal to packed BCD for 0-99: 23 gives 3 + (2&lt;&lt;4) = 0x23.
        /// </summary>
        public byte BCD2(int a)
        {
            return (byte)((a % 10) + ((a / 10) << 4));
        }

        public ByteArray toByteArray_SMY()
        {
            ByteArray ba = new ByteArray(6);
            // Years from 2000 are written as two digits, so year 23 of the century becomes 0x23.
            ba.append_u8(BCD2(time.Year >= 2000 ? time.Year - 2000 : time.Year));
            ba.append_u8(BCD2(time.Month));
            ba.append_u8(BCD2(time.Day));
            ba.append_u8(BCD2(time.Hour));
            ba.append_u8(BCD2(time.Minute));
            ba.append_u8(BCD2(time.Second));
            return ba;
        }

        public override void fromByteArray(ByteArray structure)
        {
            if (structure.read_u16_BE() != 0x0001) throw new InvalidStructureException("QUADETOR time", structure);
            deviceDateUTC = structure.read_DateTime_BE(2);
            // Shorter tagged buffers carry no runtime, which is then reported as 0.
            if (structure.bytes.Length >= 18)
                deviceRuntTimeNs = structure.read_u64_BE();
            else
                deviceRuntTimeNs = 0;

        }

        public DateTime deviceDateUTC
        {
            get
            {
                ByteArray b = new ByteArray(_deviceDate);
                return b.read_DateTime_BE(2);
            }
            set
            {
                ByteArray ba = new ByteArray(10) { counter = 0 };
                ba.append_u16_BE(0x0001);
                ba.append_DateTime_BE(value);
                _deviceDate = ba.bytes;
            }
        }

        public DateTime deviceDateLocal
        {
            get
            {
                return deviceDateUTC.ToLocalTime();
            }
        }

        public override ByteArray toByteArray()
        {
            return new ByteArray(_deviceDate);
        }
    }
}
