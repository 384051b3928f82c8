/*
 * Decodes and encodes a 16-byte big-endian configuration record whose properties store values
 * through XPO SetPropertyValue. fromByteArray sets the counter to 0 and reads each field in order.
 * toByteArray writes the fields back in that same order. MTNc and MTPc turn the raw 32-bit MTN and
 * MTP into float values, giving 1 for the all-ones value.
 */
using DevExpress.Xpo;
using QUADETOR.Types;
using System;

namespace QUADETOR.Structures.SML_M_N
{
    [NonPersistent]
    public class SmlmnConfig:QuadetorStructure
    {
        /// <summary>
        /// Wire layout: MTN 4, MTP 4, defFreq 2, InputType 1, DeviceAddr 1, RemoteBdRate 1,
        /// DisplayableValues 2 and DisplayManner 1, for 16 bytes in total.
        /// </summary>
        UInt32 _MTN;
        UInt32 _MTP;
        UInt16 _defFreq;
        Byte _InputType;

        Byte _DeviceAddr;
        Byte _RemoteBdRate;
        UInt16 _DisplayableValues;
        Byte _DisplayManner;
        
        public SmlmnConfig(Session session) : base(session) { }

        public SmlmnConfig(ByteArray structure, Session session) : base(session)
        {
            this.fromByteArray(structure);
        }

        public SmlmnConfig() { }

        public SmlmnConfig(ByteArray structure)
        {
            this.fromByteArray(structure);
        }

        public override void fromByteArray(ByteArray structure)
        {
            // The buffer must supply 16 bytes from its start. Resetting the counter keeps earlier
            // reads on the same buffer from shifting the fields.
            structure.counter = 0;
            this.MTN = structure.read_u32_BE();
            this.MTP = structure.read_u32_BE();
            this.defFreq = structure.read_u16_BE();
            this.InputType = structure.read_u8();
            this.DeviceAddr = structure.read_u8();
            this.RemoteBdRate = structure.read_u8();
            this.DisplayableValues = structure.read_u16_BE();
            this.DisplayManner = structure.read_u8();
        }

        [NonPersistent]
        public float MTNc
        {
            get {
                // 0xFFFFFFFF gives 1; anything else is converted to float unchanged, so 100 gives
                // 100.0.
                return (_MTN != 0xFFFFFFFF) ? (float)_MTN : 1;
            }
        }
        [NonPersistent]
        public float MTPc
        {
            get
            {
                // All ones gives 1. With bit 31 clear, the raw value is returned. With bit 31 set,
                // the low 31 bits are divided by 5, so 0x8000000C gives 12 / 5 = 2.4.
                if (_MTP != 0xFFFFFFFF)
                {
                    if ((_MTP& 0x80000000) != 0x80000000) { return (float)(_MTP & 0xFFFFFFFF); }
                    return (float)((_MTP & 0x7FFFFFFF)/5.0f);
                }
                return 1;
            }
        }

        public UInt32 MTN {
            get { return _MTN; }
            set { SetPropertyValue<UInt32>("MTN", ref  _MTN, value); }
        }
        public UInt32 MTP {
            get { return _MTP; }
            set { SetPropertyValue<UInt32>("MTP", ref  _MTP, value); }
        }

        public UInt16 defFreq
        {
            get { return _defFreq; }
            set { SetPropertyValue<UInt16>("defFreq", ref  _defFreq, value); }
        }

        public byte InputType
        {
            get { return _InputType; }
            set { SetPropertyValue<byte>("InputType", ref  _InputType, value); }
        }
        public byte DeviceAddr
        {
            get { return _DeviceAddr; }
            set { SetPropertyValue<byte>("DeviceAddr", ref  _DeviceAddr, value); }
        }

        public byte RemoteBdRate
        {
            get { return _RemoteBdRate; }
            set { SetPropertyValue<byte>("RemoteBdRate", ref  _RemoteBdRate, value); }
        }

        public UInt16 DisplayableValues
        {
            get { return _DisplayableValues; }
            set { SetPropertyValue<UInt16>("DisplayableValues", ref  _DisplayableValues, value); }
        }
        
        public byte DisplayManner
        {
            get { return _DisplayManner; }
            set { SetPropertyValue<byte>("DisplayManner", ref  _DisplayManner, value); }
        }

        /// <summary>
        /// Writes exactly the 16 bytes that fromByteArray reads, in the same order, so a parsed
        /// record round-trips.
        /// </summary>
        public override ByteArray toByteArray()
        {
            ByteArray b = new ByteArray(16);
            b.counter = 0;
            b.append_u32_BE(this.MTN);
            b.append_u32_BE(this.MTP);

            b.append_u16_BE(this.defFreq);
            b.append_u8(this.InputType);

            b.append_u8(this.DeviceAddr);
            b.append_u8(this.RemoteBdRate);

            b.append_u16_BE(this.DisplayableValues);
            b.append_u8(this.DisplayManner);

            return b;
        }
    }
}
