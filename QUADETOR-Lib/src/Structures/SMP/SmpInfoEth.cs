/*
 * Parses a log of 200 Ethernet debug records sent by the device, checking a leading tag of 8. The
 * records are stored in an array placed relative to a position byte the device sends. Writing it
 * back is not supported.
 */
using DevExpress.Xpo;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Types;
using System;

namespace QUADETOR.Structures.SMP
{
    [NonPersistent]
    public class SmpInfoEth : QuadetorStructure
    {
        private EthDebug[] _EthDebug;

        public SmpInfoEth(ByteArray structure)
        {
            fromByteArray(structure);
        }
        public SmpInfoEth() : base() { }
        public SmpInfoEth(ByteArray structure, Session session)
            :
            base(session)
        {
            fromByteArray(structure);
        }

        public int Index { get; set; }

        public EthDebug[] EthD { get { return _EthDebug; } }

        #region construct from/to ByteArray
        /// <summary>
        /// The device only sends this block; it is never written back.
        /// </summary>
        public override ByteArray toByteArray()
        {
            throw new System.NotSupportedException("Read-only device block.");
        }

        public override void fromByteArray(ByteArray ba)
        {
            // 2005 bytes = 4-byte tag + 1-byte index + 200 records of 10 bytes (4 for time, four
            // single bytes, 2 for the id). Reading starts at the buffer's current counter.
            ByteArray.checkNullAndLength(ba, ClassInfo.FullName, 2005);

            if (ba.read_u32_BE() != 8)
                throw new InvalidStructureException(ClassInfo.FullName, ba);

            Index = ba.read_u8();

            _EthDebug = new EthDebug[200];

            // The j-th record read goes into slot (Index - 1 - j) wrapped into 0..199, so slots
            // fill backwards from the one before Index. Example: Index 3 fills 2, 1, 0, then 199,
            // 198 and so on; Index 0 starts at 199.
            int i = Index - 1;
            if (i < 0) i = 199;

            for (int j = 0; j < 200; j++)
            {
                _EthDebug[i] = new EthDebug(ba);

                if (i != 0)
				{
                    i--;
				}
				else
				{
                    i = 199;
				}
            }
        }

        #endregion

        public class EthDebug
        {
            public DateTime Time;
            public byte Typ1;
            public byte Typ2;
            public byte PcbFree;
            public byte BufferFree;
            public int PcbID;

            public EthDebug(ByteArray ba)
            {
                // The value read is whole seconds; multiplying by 1000UL turns it into
                // milliseconds in 64 bits before the conversion.
                this.Time = QUADETORTime.milisecondsToTime(ba.read_u32_BE() * 1000UL);
                this.Typ1 = ba.read_u8();
                this.Typ2 = ba.read_u8();
                this.PcbFree = ba.read_u8();
                this.BufferFree = ba.read_u8();
                this.PcbID = ba.read_u16_BE();
            }

            public override string ToString()
            {
                return string.Format("{0} {1} Pcb:{2} Buff:{3} Id:{4} {5}", this.Typ1, this.Typ2, this.PcbFree, this.BufferFree, this.PcbID, this.Time);
            }
        }
    }
}
