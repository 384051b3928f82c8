/*
 * Encodes and decodes a 130-byte block that carries the k, res, E and A fields plus DeviceType and
 * DeviceNumber. fromByteArray reads one copy of the fields after a two-byte header, then jumps to
 * offset 0x7C for the two identity words. toByteArray writes the header, the fields twice, 24
 * filler words, a marker word, the identity words and a final checksum word chosen so that words 1
 * to 64 sum to zero modulo 65536. Until decoded or assigned, the fields hold 0xFFFF.
 */
using System;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMY_Z
{
    public class SmyzConstants : QuadetorStructure
    {
        public ushort DeviceNumber = 0;

        /// <summary>
        ///     Признак включения (выключения) реле.
        /// </summary>
        public bool Rele = false;

        public ushort k1 = 0xffff;

        public ushort k2 = 0xffff;

        public ushort k3 = 0xffff;

        public ushort k4 = 0xffff;

        public ushort k5 = 0xffff;

        public ushort k6 = 0xffff;

        public ushort res0 = 0xffff;

        public ushort res1 = 0xffff;

        public ushort E1 = 0xffff;

        public ushort E2 = 0xffff;

        public ushort E3 = 0xffff;

        public ushort res2 = 0xffff;

        /// <summary>
        /// k7 to k12 are ushort here but take one byte on the wire. fromByteArray reads a single
        /// byte, and toByteArray keeps only the low byte, so the default 0xFFFF is sent as 0xFF.
        /// </summary>
        public ushort k7 = 0xffff;

        public ushort k8 = 0xffff;

        public ushort k9 = 0xffff;

        public ushort k10 = 0xffff;

        public ushort k11 = 0xffff;

        public ushort k12 = 0xffff;

        public ushort A1 = 0xffff;

        public ushort A2 = 0xffff;

        /// <summary>
        /// Defaults to 0x0902 (2306), with high byte 9 and low byte 2. fromByteArray overwrites it
        /// with the word at offset 0x7C.
        /// </summary>
        public ushort DeviceType = (9 << 8) | 2;

        public SmyzConstants() : base(){}

        public SmyzConstants(ByteArray structure) : base()
        {
            fromByteArray(structure);
        }

        public override void fromByteArray(ByteArray ba)
        {
            //<Смещения: M=U; M=I, CHIP=ADE7753; M=U; M=I, CHIP=ADE7753>
            ba.read_u16_BE(); // index
            // Reading neither rewinds nor checks length, so it starts at the ByteArray's current
            // counter. The caller must pass a buffer positioned at offset 0.
            k1 = ba.read_u16_BE(); // k1
            k2 = ba.read_u16_BE(); // k2
            k3 = ba.read_u16_BE(); // k3
            k4 = ba.read_u16_BE(); // k4
            k5 = ba.read_u16_BE(); // k5
            k6 = ba.read_u16_BE(); // k6
            res0 = ba.read_u16_BE(); // res 0
            res1 = ba.read_u16_BE(); // res 1
            E1 = ba.read_u16_BE(); // E1
            E2 = ba.read_u16_BE(); // E2
            E3 = ba.read_u16_BE(); // E3
            res2 = ba.read_u16_BE(); // res 2
            k7 = ba.read_u8(); // k7
            k8 = ba.read_u8(); // k8
            k9 = ba.read_u8(); // k9
            ba.read_u8();      // Reserved0
            k10 = ba.read_u8(); // k10
            k11 = ba.read_u8(); // k11
            ba.read_u8();       // Reserved1
            k12 = ba.read_u8(); // k12
            A1 = ba.read_u16_BE();    // A
            A2 = ba.read_u16_BE();    // A
            // Skips offsets 38–123, which hold the second copy and the filler in toByteArray's
            // layout, and lands on DeviceType at 124.
            ba.counter = 0x7c;

            DeviceType = ba.read_u16_BE(); 
            DeviceNumber = ba.read_u16_BE();
        }
        public override ByteArray toByteArray()
        {
            ushort Sum;
            // Layout is: 0 index, 1 channel code, 2–37 the fields, 38–73 the same fields again,
            // 74–121 twenty-four 0xFFFF words, 122–123 the value 48, 124–125 DeviceType, 126–127
            // DeviceNumber and 128–129 checksum.
            ByteArray a = new ByteArray(130);
            a.counter = 0;

            ///<Index ( 0.bytes )>
            a.append_u8(0);

            ///<Код канала измерения ( 1.bytes )>
            a.append_u8(64);                    //0100 0000b

            ///<k1 ( 2.bytes )>
            a.append_u16_BE(k1);

            ///<k2 ( 4.bytes )>
            a.append_u16_BE(k2);

            ///<k3 ( 6.bytes )>
            a.append_u16_BE(k3);

            ///<k4 ( 8.bytes )>
            a.append_u16_BE(k4);

            ///<k5 ( 10.bytes )>
            a.append_u16_BE(k5);

            ///<k6 ( 12.bytes )>
            a.append_u16_BE(k6);

            ///<res0 ( 14.bytes )>
            a.append_u16_BE(res0);

            ///<res1 ( 16.bytes )>
            a.append_u16_BE(res1);

            ///<E1 ( 18.bytes )>
            a.append_u16_BE(E1);

            ///<E2 ( 20.bytes )>
            a.append_u16_BE(E2);

            ///<E3 ( 22.bytes )>
            a.append_u16_BE(E3);

            ///<res2 ( 24.bytes )>
            a.append_u16_BE(res2);

            ///<k7 ( 26.bytes )>
            a.append_u8((byte)k7);  

            ///<k8 ( 27.bytes )>
            a.append_u8((byte)k8);

            ///<k9 ( 28.bytes )>
            a.append_u8((byte)k9);
  
            ///<Res>
            a.append_u8(0);

            ///<k10 ( 30.bytes )>
            a.append_u8((byte)k10);
  
            ///<k11 ( 31.bytes )>
            a.append_u8((byte)k11);
  
            ///<Res>
            a.append_u8((byte)0);

            ///<k12 ( 33.bytes )>
            a.append_u8((byte)k12);

            ///<A ( 34.bytes )>
            a.append_u16_BE(A1);

            ///<A ( 36.bytes )>
            a.append_u16_BE(A2);

            ///<Смещения>
            a.append_u16_BE(k1);
            a.append_u16_BE(k2);
            a.append_u16_BE(k3);
            a.append_u16_BE(k4);
            a.append_u16_BE(k5);
            a.append_u16_BE(k6);
            a.append_u16_BE(res0);
            a.append_u16_BE(res1);
            a.append_u16_BE(E1);
            a.append_u16_BE(E2);
            a.append_u16_BE(E3);
            a.append_u16_BE(res2);
            a.append_u8((byte)k7);
            a.append_u8((byte)k8);
            a.append_u8((byte)k9);
            a.append_u8(0);
            a.append_u8((byte)k10);
            a.append_u8((byte)k11);
            a.append_u8(0);
            a.append_u8((byte)k12);
            a.append_u16_BE(A1);
            a.append_u16_BE(A2);

            ///<Смещения>
            for (int i = 0; i < 24; i++)
            {
                ///<k13 ( 74.bytes )>
                a.append_u16_BE(0xffff);
            }

            ///<расчет CRC>
            a.append_u16_BE(48);
            a.append_u16_BE(DeviceType);
            a.append_u16_BE(DeviceNumber);
            Sum = 0;
            // Sums big-endian words 1 to 63 (bytes 2–127), leaving out the index and channel byte
            // pair. The ushort total wraps modulo 65536.
            for (int i = 1; i < 64; ++i) Sum += (ushort)((a.bytes[i * 2]) * 0x100 + a.bytes[i * 2 + 1]);
            // Appends the two's complement of the sum. A Sum of 0x1234 gives 0xEDCC, and 0x1234 +
            // 0xEDCC = 0x10000 wraps to 0. A Sum of 0 gives 0x10000, which the cast turns into 0.
            a.append_u16_BE((ushort)((0xffff - Sum)+1));
            Sum = 0;
            for (int i = 1; i < 65; ++i) Sum += (ushort)((a.bytes[i * 2]) * 0x100 + a.bytes[i * 2 + 1]);
            return a;
        }
    }
}
