/*
 * Converts a 14-byte big-endian status record to and from fields, reading and writing them in the
 * same order so that the two methods mirror each other.
 */
using System;
using DevExpress.Xpo;
using QUADETOR.Types;

namespace QUADETOR.Structures.NRC
{
    [NonPersistent]
    public class NRCstatus : QuadetorStructure
    {
        /// <summary>
        /// Declared as 32 bits, but only 16 bits are read into Outputs and Inputs and only 16 bits
        /// are written back.
        /// </summary>
        public UInt32 Outputs;
        public UInt32 Inputs;
        public byte HWError { get; set; }
        public byte State{ get; set; }
        public UInt16 Event;
        public UInt16 SoftVersion;
        public UInt16 DeviceNo;
        public UInt16 DeviceType;

        public NRCstatus(Session session) : base(session) { }
        public NRCstatus() { }
        public NRCstatus(ByteArray ba) {
            this.fromByteArray(ba);
        }
        public override void fromByteArray(ByteArray ba)
        {
            ba.counter = 0;
            this.Outputs = ba.read_u16_BE();
            this.Inputs = ba.read_u16_BE();
            this.HWError = ba.read_u8();
            this.State = ba.read_u8();
            this.Event = ba.read_u16_BE();
            this.SoftVersion = ba.read_u16_BE();
            this.DeviceNo = ba.read_u16_BE();
            this.DeviceType = ba.read_u16_BE();  
        }

        public override ByteArray toByteArray()
        {
            ByteArray ba = new ByteArray(14);
            // The cast keeps only the low 16 bits, so an Outputs of 0x00012345 is written as
            // 0x2345. Values that come from fromByteArray never exceed 16 bits, so they
            // round-trip.
            ba.append_u16_BE((UInt16)this.Outputs);
            ba.append_u16_BE((UInt16)this.Inputs);
            ba.append_u8(this.HWError);
            ba.append_u8(this.State);
            ba.append_u16_BE(this.Event);
            ba.append_u16_BE(this.SoftVersion);
            ba.append_u16_BE(this.DeviceNo);
            ba.append_u16_BE(this.DeviceType);

            return ba;
        }

    }
}
