/*
 * Parses four big-endian 32-bit values, one into value and three into zkrat, from 16 consecutive
 * bytes of a buffer.
 */
using Lib.Dt.Enums;
using Lib.Functions;

namespace QUADETOR.Structures.Novar
{
    public class NovarKonstants3 : QuadetorStructure
    {
        //POSIT 132.

        public uint value;
        /// <summary>
        /// The three entries are filled in order right after value.
        /// </summary>
        public uint[] zkrat = new uint[3];

        public NovarKonstants3()
        {
        }

        public NovarKonstants3(ByteArray structure)
        {
            fromByteArray(structure);
        }

        public override void fromByteArray(ByteArray ba)
        {
            // Reading starts at the buffer's current counter, which is not reset here, and
            // consumes 16 bytes.
            value = ba.read_u32_BE();
            zkrat[0] = ba.read_u32_BE();
            zkrat[1] = ba.read_u32_BE();
            zkrat[2] = ba.read_u32_BE();
        }

        public override ByteArray toByteArray()
        {
            return null;
        }
    }
}
