/*
 * Builds a one-byte request holding nbr and parses a reply into a single big-endian 16-bit value
 * after skipping the reply's first byte.
 */
using Lib.Dt.Enums;
using Lib.Functions;

namespace QUADETOR.Structures.Novar
{
    public class NovarKonstants2 : QuadetorStructure
    {
        public byte nbr;
        public ushort value;

        public NovarKonstants2()
        {
        }

        public NovarKonstants2(ByteArray structure)
        {
            fromByteArray(structure);
        }

        public override void fromByteArray(ByteArray ba)
        {
            // The first byte is discarded, so value comes from the next two bytes, read
            // big-endian.
            ba.read_u8();
            value = ba.read_u16_BE();
        }

        public override ByteArray toByteArray()
        {
            ByteArray retVal = new ByteArray(1);
            retVal.counter = 0;
            retVal.append_u8(nbr);
            return retVal;
        }
    }
}
