/*
 * Pairs a float with a timestamp and converts it to and from a 12-byte big-endian record. The
 * 4-byte float comes first, then the time as the 64-bit value from QUADETORTime.timeToMiliseconds.
 */
using System;
using QUADETOR.Structures;

namespace QUADETOR.Types
{
    public class FloatMaxValueTime
    {
        private float _value;
        public float value
        {
            get { return _value; }
            set { _value = value; }
        }
        private DateTime _Time;
        public DateTime Time
        {
            get { return _Time; }
            set { _Time = value; }
        }

        public FloatMaxValueTime(float value, DateTime time)
        {
            this._value = value;
            this._Time = time;
        }

        public FloatMaxValueTime()
        {
            this._value = 0;
            // The parameterless form takes zero and the current local time.
            this._Time = DateTime.Now;
        }

        public FloatMaxValueTime(ByteArray structure)
        {
            // Rewinds the structure's read position so fields are read from offset 0, whatever was
            // read before.
            structure.counter = 0;
            this.value = structure.read_float_BE();
            this.Time = QUADETORTime.milisecondsToTime(structure.read_u64_BE());
        }

        public ByteArray toByteArray()
        {
            ByteArray structure = new ByteArray(4 + 8);
            structure.counter = 0;
            structure.append_float_BE(this.value);
            structure.append_u64_BE(QUADETORTime.timeToMiliseconds(this.Time));
            return structure;
        }
    }
}
