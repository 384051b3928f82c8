/*
 * Represents a 9-byte maximum record: a big-endian float value, four packed time bytes read
 * through QUADETORTime.packedTimeToDateTime, and a seconds byte. The constructor parses this
 * layout from the start of a buffer and toByteArray writes it back.
 */
using System;
using System.ComponentModel;
using QUADETOR.Structures;

namespace QUADETOR.Types
{
    [TypeConverter(typeof (SmuMaxValueArrayConverter))]
    [System.ComponentModel.Description("Expand to see the property types.")]
    public class SmuMaxValue
    {
        private float _value;
        public  static readonly ushort Length = 9;

        private DateTime _Time;

        public float value
        {
            get { return _value;}
            set { _value = value; }
        }

        public DateTime Time
        {
            get { return _Time; }
            set { _Time = value; }
        }

        public SmuMaxValue(ByteArray structure)
        {
            // Parsing starts at offset 0 wherever the buffer's position was left.
            structure.counter = 0;
            this.value = structure.read_float_BE();
            // The seconds byte follows the packed time and is applied when the time is built.
            var packedTime = structure.read_ByteArray(4).bytes;
            var seconds = structure.read_u8();
            this.Time = QUADETORTime.packedTimeToDateTime(packedTime, seconds);
        }

        public ByteArray toByteArray()
        {
            ByteArray ba = new ByteArray((int) Length) {counter = 0};
            ba.append_float_BE(this.value);
            // Gives the same bytes as packing with seconds included. For QuadetorInvalidTime the
            // time bytes are all 0xFF and the seconds byte is 59. Decoding then yields the invalid
            // time again, because the 0xFF check runs before the seconds are used.
            ba.append_ByteArray(QUADETORTime.dateTimeToPackedTime(this.Time, false));
            // The seconds byte is written after the packed time.
            ba.append_u8((byte) this.Time.Second);
            return ba;
        }
    }
}
