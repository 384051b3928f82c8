/*
 * Sends a one-byte code and decodes the reply. toByteArray carries only nbr. fromByteArray skips
 * the first byte and then reads either three 32-bit words or one 16-bit word.
 */
using System;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMY_Z
{
    public class SmyzConstants2 : QuadetorStructure
    {
        public byte nbr;

        public ushort value;

        public uint E1;

        public uint E2;

        public uint E3;

        public DateTime t = DateTime.Now;
        public SmyzConstants2() 
        {}
        public SmyzConstants2(ByteArray structure) : base()
        {
            fromByteArray(structure);
        }
        public override void fromByteArray(ByteArray ba)
        {
            ba.read_u8();

            // Thirteen bytes is the 1 skipped byte plus three 4-byte words. Any other length is
            // read as one 16-bit value into value.
            if (ba.bytes.Length == 13)
            {
                E1 = ba.read_u32_BE();
                E2 = ba.read_u32_BE();
                E3 = ba.read_u32_BE();

            }
            else
            {
                value = ba.read_u16_BE();

            }

        }
        
        public override ByteArray toByteArray()
        {

            ByteArray a = new ByteArray(1);
            a.counter = 0;
            a.append_u8(nbr);

            return a;
        }
    }
}
