/*
 * Converts a 12-byte big-endian configuration record to and from typed fields. fromByteArray sets
 * the buffer's counter to 0 and reads the fields in wire order. toByteArray appends the same
 * fields in the same order, so the two stay inverse only while both sequences are edited together.
 */
using System;
using DevExpress.Xpo;
using QUADETOR.Types;

namespace QUADETOR.Structures.NRC
{
    [NonPersistent]
    public class NRCconfig : QuadetorStructure 
    {
        public byte Mode { get; set; }
        public byte ExtCosNumber { get; set; }
        /// <summary>
        /// The four res bytes are kept only so that a parsed record writes back byte for byte.
        /// Unlike the properties, they carry NonPersistent.
        /// </summary>
        [NonPersistent]
        public byte res0;
        [NonPersistent]
        public byte res1;
        [NonPersistent] 
        public byte res2;
        [NonPersistent] 
        public byte res3;
        public UInt16 Outputs { get; set; }
        public byte DeviceAddr { get; set; }
        public byte RemoteBdRate { get; set; }
        public UInt16 ConfigCRC { get; set; }

        public NRCconfig() { }
        public NRCconfig(Session session) : base(session) { }
        public NRCconfig(ByteArray ba) {
            this.fromByteArray(ba);
        }

        public override void fromByteArray(ByteArray ba)
        {
            ba.counter = 0;
            this.Mode = ba.read_u8();
            this.ExtCosNumber = ba.read_u8();
            // On the wire, Outputs comes straight after ExtCosNumber and before the res bytes,
            // even though it is declared after them.
            this.Outputs = ba.read_u16_BE();
            this.res0 = ba.read_u8();
            this.res1 = ba.read_u8();
            this.res2 = ba.read_u8();
            this.res3 = ba.read_u8();
            this.DeviceAddr = ba.read_u8();
            this.RemoteBdRate = ba.read_u8();
            this.ConfigCRC = ba.read_u16_BE();
        }

        public override ByteArray toByteArray()
        {
            // 1 + 1 + 2 + 4 res + 1 + 1 + 2 = 12 bytes.
            ByteArray ba = new ByteArray(12);
            ba.append_u8(this.Mode);
            ba.append_u8(this.ExtCosNumber);
            ba.append_u16_BE(this.Outputs);
            ba.append_u8(this.res0);
            ba.append_u8(this.res1);
            ba.append_u8(this.res2);
            ba.append_u8(this.res3);
            ba.append_u8(this.DeviceAddr);
            ba.append_u8(this.RemoteBdRate);
            ba.append_u16_BE(this.ConfigCRC);

            return ba;
        }
    }
}
