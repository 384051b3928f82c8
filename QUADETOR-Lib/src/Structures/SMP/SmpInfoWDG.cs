/*
 * Parses a block sent by the device that has a leading tag of 7, an index byte and ten pairs of
 * timestamp and 16-bit reason code. Writing it back is not supported.
 */
using DevExpress.Xpo;
using QUADETOR.Communication;
using System;
using System.Collections.Generic;

namespace QUADETOR.Structures.SMP
{
    [NonPersistent]
    public class SmpInfoWDG : QuadetorStructure
    {
        public SmpInfoWDG(ByteArray structure)
        {
            fromByteArray(structure);
        }
        public SmpInfoWDG() : base() { }
        public SmpInfoWDG(ByteArray structure, Session session)
            :
            base(session)
        {
            fromByteArray(structure);
        }

        public int Index { get; set; }

        public List<DateTime> Time { get; set; }

        public List<int> Reason { get; set; }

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
            // The length is checked before the tag is read, and reading starts at the buffer's
            // current counter.
            ByteArray.checkNullAndLength(structure, ClassInfo.FullName, 105);

            if (structure.read_u32_BE() != 7)
                throw new InvalidStructureException(ClassInfo.FullName, structure);
            Time = new List<DateTime>();
            Reason = new List<int>();

            // Index is only stored. Unlike the Ethernet log, the ten pairs stay in the order
            // received, and Time[n] and Reason[n] describe the same entry.
            Index = structure.read_u8();
			for (int i = 0; i < 10; i++)
			{
                Time.Add(structure.read_DateTime_BE());
                Reason.Add(structure.read_u16_BE());
			}
        }

        #endregion
    }

}
