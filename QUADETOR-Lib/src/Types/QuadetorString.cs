/*
 * Treats a fixed-size byte buffer as a zero-terminated UTF-8 string. Value decodes up to the first
 * zero byte and writes new text back into the same buffer, whose size is set by the constructor.
 */
using QUADETOR.Lib;
using QUADETOR.Structures;
using log4net;

namespace QUADETOR.Types
{
    public class QuadetorString : ByteArray
    {
        public QuadetorString(byte[] bytes)
        {
            _bytes = bytes;
        }

        public QuadetorString(ByteArray structure)
        {
            // As a side effect, the source structure's read position is reset to 0.
            structure.counter = 0;
            _bytes = structure.bytes;
        }

        public QuadetorString(int LengthMax)
        {
            _bytes = new byte[LengthMax];
        }

        /// <summary>
        /// Counts UTF-16 characters of the decoded text, not bytes, so multi-byte UTF-8 characters
        /// make it smaller than the bytes used.
        /// </summary>
        public int LengthActual
        {
            get { return Value.Length; }
        }

        public int LengthMaximal
        {
            // One byte of the buffer is left for the terminating zero.
            get { return bytes.Length - 1; }
        }

        public string Value
        {
            get
            {
                int max = bytes.Length;
                int len = 0;
                // With no zero byte, the whole buffer is decoded.
                for (; len < max; ++len)
                {
                    if (bytes[len] == 0) break;
                }

                return System.Text.Encoding.UTF8.GetString(bytes, 0, len);
            }

            set
            {
                if (bytes == null)
                {
                    Log.Fatal("Value is null");
                    return;
                }

                QUADETORConvert.StringToUTF8Bytes(value, _bytes);
            }
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
