/*
 * Parses and builds a 33-byte big-endian configuration record: seven header fields followed by
 * four IOitem blocks. fromByteArray checks the buffer against GetLength, creates fresh IOitem
 * objects and fills them. toByteArray writes every field back in the same order. MTNc and MTPc
 * derive usable values from the raw MTN and MTP without changing them.
 */
using System;
using QUADETOR.Types;
using DevExpress.Xpo;

namespace QUADETOR.Structures.PA33
{
    [NonPersistent]
    public class PA33Config : QuadetorStructure
    { 
        /// <summary>
        /// The 9 header bytes (1+1+2+2+1+1+1) plus four 6-byte IOitem blocks make 33. Both the
        /// length check and the output buffer use this value.
        /// </summary>
        public static UInt16 GetLength() { return 33; }
        public PA33Config(Session session) : base(session) { }
        public PA33Config() { }
        public PA33Config(ByteArray structure, Session session) : base(session) {
            this.fromByteArray(structure);
        }
        public PA33Config(ByteArray structure){
            this.fromByteArray(structure);
        }
        public byte adr { get; set; }
        public byte freq { get; set; }
        public UInt16 MTN { get; set; }
        public UInt16 MTP { get; set; }
        public byte baudrate { get; set; }
        public byte parity { get; set; }
        public byte stopbits { get; set; }


        [NonPersistent]
        public IOitem IOA1 { get; set; }
        [NonPersistent] 
        public IOitem IOA2 { get; set; }
        [NonPersistent] 
        public IOitem IOR1 { get; set; }
        [NonPersistent] 
        public IOitem IOR2 { get; set; }

        [NonPersistent]
        public UInt16 MTNc { get {
                // 0xFFFF maps to 1; any other value is returned unchanged.
                return (MTN==0xFFFF) ? (UInt16)1 : MTN;
            }
        }

        [NonPersistent]
        public float MTPc { get {
                // When bit 15 is set, the low 15 bits are divided by 5, so 0x8007 gives 7 / 5 =
                // 1.4. Otherwise MTP is returned as is, so 0x0007 gives 7.
                return ((MTP & 0x8000) > 0) ? ((float)(MTP & 0x7FFF)) / 5: MTP;
            }
        }

        /// <summary>
        /// One 6-byte block on the wire: control, phase, then valueC and valueO as signed 16-bit
        /// big-endian values.
        /// </summary>
        public class IOitem
        {
            public byte control;
            public byte phase;
            public Int16 valueC;
            public Int16 valueO;
        }

        public override void fromByteArray(ByteArray ba)
        {
            // The null and length check runs before the counter reset and before any field is
            // assigned.
            ByteArray.checkNullAndLength(ba, this.ClassInfo.FullName, GetLength());
            ba.counter = 0;
            this.adr = ba.read_u8();
            this.freq = ba.read_u8();
            this.MTN = ba.read_u16_BE();
            this.MTP = ba.read_u16_BE();
            this.baudrate = ba.read_u8();
            this.parity = ba.read_u8();
            this.stopbits = ba.read_u8();
            // New IOitem objects are created on every parse. toByteArray dereferences all four, so
            // it needs them set, either by fromByteArray or by assigning them directly.
            this.IOA1 = new IOitem();
            this.IOA2 = new IOitem();
            this.IOR1 = new IOitem();
            this.IOR2 = new IOitem();
            this.IOA1.control = ba.read_u8();
            this.IOA1.phase = ba.read_u8();
            // The unsigned read is reinterpreted as signed, so 0xFFFF becomes -1 in the default
            // unchecked context. toByteArray casts back, which restores the same bits.
            this.IOA1.valueC = (Int16)ba.read_u16_BE();
            this.IOA1.valueO = (Int16)ba.read_u16_BE();
            this.IOA2.control = ba.read_u8();
            this.IOA2.phase = ba.read_u8();
            this.IOA2.valueC = (Int16)ba.read_u16_BE();
            this.IOA2.valueO = (Int16)ba.read_u16_BE();
            this.IOR1.control = ba.read_u8();
            this.IOR1.phase = ba.read_u8();
            this.IOR1.valueC = (Int16)ba.read_u16_BE();
            this.IOR1.valueO = (Int16)ba.read_u16_BE();
            this.IOR2.control = ba.read_u8();
            this.IOR2.phase = ba.read_u8();
            this.IOR2.valueC = (Int16)ba.read_u16_BE();
            this.IOR2.valueO = (Int16)ba.read_u16_BE();
        }
        
        public override ByteArray toByteArray()
        {
            ByteArray ba = new ByteArray(GetLength());
            ba.counter = 0;
            ba.append_u8(this.adr);
            ba.append_u8(this.freq);
            ba.append_u16_BE(this.MTN);
            ba.append_u16_BE(MTP);
            ba.append_u8(this.baudrate);
            ba.append_u8(this.parity);
            ba.append_u8(this.stopbits);
            ba.append_u8(this.IOA1.control);
            ba.append_u8(this.IOA1.phase);
            ba.append_u16_BE((UInt16)this.IOA1.valueC);
            ba.append_u16_BE((UInt16)this.IOA1.valueO);
            ba.append_u8(this.IOA2.control);
            ba.append_u8(this.IOA2.phase);
            ba.append_u16_BE((UInt16)this.IOA2.valueC);
            ba.append_u16_BE((UInt16)this.IOA2.valueO);
            ba.append_u8(this.IOR1.control);
            ba.append_u8(this.IOR1.phase);
            ba.append_u16_BE((UInt16)this.IOR1.valueC);
            ba.append_u16_BE((UInt16)this.IOR1.valueO);
            ba.append_u8(this.IOR2.control);
            ba.append_u8(this.IOR2.phase);
            ba.append_u16_BE((UInt16)this.IOR2.valueC);
            ba.append_u16_BE((UInt16)this.IOR2.valueO);

            return ba;
        }
    }
}
