/*
 * Holds a set of 16-bit constants with a device type and number, and lays them out as a 130-byte
 * block of big-endian words. The block has a two-byte header and the k values. The same values
 * follow as pairs with each pair swapped, then filler words and a device identification trailer. A
 * final word makes the words after the header sum to zero modulo 65536. Parsing reads back only k1
 * to k11 and DeviceNumber; k12, DeviceType and Rele keep their prior values.
 */
using Lib.Communication;
using Lib.Dt.Enums;
using Lib.Functions;

namespace QUADETOR.Structures.Novar
{
    public class NovarKonstants : QuadetorStructure
    {
        //POSIT 130
        public ushort DeviceNumber;
        public bool Rele;
        public ushort k1 = 438;
        public ushort k2 = 994;
        public ushort k3 = 213;
        public ushort k4 = 872;
        public ushort k5 = 1234;
        public ushort k6 = 65535;
        public ushort k7 = 65535;
        public ushort k8 = 65535;
        public ushort k9 = 65535;
        public ushort k10 = 65535;
        public ushort k11 = 65535;
        public ushort k12 = 65535;
        public ushort DeviceType = 21;

        public NovarKonstants()
        {
        }

        public NovarKonstants(ByteArray structure)
        {
            fromByteArray(structure);
        }

        public override void fromByteArray(ByteArray ba)
        {
            // The leading header word is skipped. k1 to k11 come from offsets 2 to 23, and the
            // jump to offset 126 reaches DeviceNumber in the layout that toByteArray writes.
            ba.read_u16_BE();
            k1 = ba.read_u16_BE();
            k2 = ba.read_u16_BE();
            k3 = ba.read_u16_BE();
            k4 = ba.read_u16_BE();
            k5 = ba.read_u16_BE();
            k6 = ba.read_u16_BE();
            k7 = ba.read_u16_BE();
            k8 = ba.read_u16_BE();
            k9 = ba.read_u16_BE();
            k10 = ba.read_u16_BE();
            k11 = ba.read_u16_BE();
            ba.counter = 126;
            DeviceNumber = ba.read_u16_BE();
        }

        public override ByteArray toByteArray()
        {
            ByteArray dat = new ByteArray(130);
            dat.counter = 0;
            // The layout is: header at 0, k1 to k11 at 2, five filler words at 24, swapped pairs
            // at 34, 32 fillers at 58, then words at 122, 124 (DeviceType), 126 (DeviceNumber),
            // and the checksum at 128.
            dat.append_u8(0x82);
            dat.append_u8(0x40);
            dat.append_u16_BE(k1);
            dat.append_u16_BE(k2);
            dat.append_u16_BE(k3);
            dat.append_u16_BE(k4);
            dat.append_u16_BE(k5);
            dat.append_u16_BE(k6);
            dat.append_u16_BE(k7);
            dat.append_u16_BE(k8);
            dat.append_u16_BE(k9);
            dat.append_u16_BE(k10);
            dat.append_u16_BE(k11);
            for (int i = 0, loopTo = 5 - 1; i <= loopTo; i++)
                dat.append_u16_BE(65535);
            // Each pair is written in reversed order, k2 before k1 and so on, up to k12 before
            // k11.
            dat.append_u16_BE(k2);
            dat.append_u16_BE(k1);
            dat.append_u16_BE(k4);
            dat.append_u16_BE(k3);
            dat.append_u16_BE(k6);
            dat.append_u16_BE(k5);
            dat.append_u16_BE(k8);
            dat.append_u16_BE(k7);
            dat.append_u16_BE(k10);
            dat.append_u16_BE(k9);
            dat.append_u16_BE(k12);
            dat.append_u16_BE(k11);
            for (int i = 0, loopTo1 = 32 - 1; i <= loopTo1; i++)
                dat.append_u16_BE(65535);
            dat.append_u16_BE(64);
            dat.append_u16_BE(DeviceType);
            dat.append_u16_BE(DeviceNumber);
            // Words 1 to 63 (bytes 2 to 127) are summed with ushort wraparound, and the two's
            // complement of the sum is appended. For a sum of 0x0001 the appended word is 0xFFFF,
            // so words 1 to 64 total 0x10000, which wraps to zero. A sum of zero gives 65536,
            // which the cast turns into 0.
            ushort checksum = 0;
            for (int i = 1, loopTo2 = 64 - 1; i <= loopTo2; i++)
                checksum += (ushort)((int)dat.bytes[i * 2] * 256 + (int)dat.bytes[i * 2 + 1]);
            dat.append_u16_BE((ushort)(65535 - checksum + 1));
            checksum = 0;
            for (int i = 1, loopTo3 = 65 - 1; i <= loopTo3; i++)
                checksum += (ushort)((int)dat.bytes[i * 2] * 256 + (int)dat.bytes[i * 2 + 1]);
            return dat;
        }
    }
}
