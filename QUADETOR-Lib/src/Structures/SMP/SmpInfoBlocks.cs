/*
 * Parses a block-record list sent by the device: a byte count at offset 4, then records of two
 * big-endian 16-bit words, four bytes each. Writing it back is not supported.
 */
using DevExpress.Xpo;
using QUADETOR.Communication;
using System;
using System.Collections.Generic;

namespace QUADETOR.Structures.SMP
{
    [NonPersistent]
    public class SmpInfoBlocks : QuadetorStructure
    {
        private ushort _count;
        private List<ushort> _blockRecord;

        /// <summary>
        /// IMPLICIT
        /// </summary>
        public SmpInfoBlocks(ByteArray structure)
        {
            fromByteArray(structure);
        }
        public SmpInfoBlocks(ByteArray structure, Session session)
            :
            base(session)
        {
            fromByteArray(structure);
        }

        #region construct from/to ByteArray
        /// <summary>
        /// The device only sends this block; it is never written back.
        /// </summary>
        public override ByteArray toByteArray()
        {
            throw new System.NotSupportedException("Read-only device block.");
        }

        public override void fromByteArray(ByteArray structure)
        {
            // The counter is set, not advanced, so any earlier read position is ignored.
            structure.counter = 4;//vynechá SUB_CMD 
            count = structure.read_u16_BE();
            // count is in bytes and each record holds two words. So a count of 12 gives 3 records
            // and 6 list entries, and a count not divisible by 4 throws.
            blockRecord = new List<UInt16>(count / 4);
            if ((count % 4) != 0)
                throw new InvalidStructureException("Number of BadBlock data is not divisible by 4.");
            for (int i = 0; i < (count / 4); i++)
            {
                blockRecord.Add(structure.read_u16_BE());
                blockRecord.Add(structure.read_u16_BE());
            }

        }

        #endregion

        public ushort count
        {
            get { return _count; }
            set { _count = value; }
        }

        /// <summary>
        /// Number of records, not bytes: count / 4.
        /// </summary>
        public int BadBlockCounter
        {
            get { return _count / 4; }
        }

        public List<ushort> blockRecord
        {
            get { return _blockRecord; }
            set { _blockRecord = value; }
        }
    }

}
