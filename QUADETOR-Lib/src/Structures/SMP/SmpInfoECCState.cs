/*
 * Parses the 20-byte memory ECC block. After the sub-command check it reads four big-endian 32-bit
 * counters into Good, OneErrorR, OneErrorW and Bad, in that order. The ByteArray constructors
 * parse at once, so a failed length check or a wrong sub-command throws from the constructor. The
 * parameterless constructor leaves all counters at 0, and writing the block back is not supported.
 */
using DevExpress.Xpo;
using QUADETOR.Communication;

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Memory ECC counters, sub-command 5: 4 + 4 * 4 = 20 bytes.
    /// </summary>
    [NonPersistent]
    public class SmpInfoECCState : QuadetorStructure
    {
        private uint _Good;
        private uint _OneErrorR;
        private uint _OneErrorW;
        private uint _Bad;

        /// <summary>
        /// IMPLICIT
        /// </summary>
        public SmpInfoECCState(ByteArray structure)
        {
            fromByteArray(structure);
        }
        public SmpInfoECCState() : base() { }
        /// <summary>
        /// Does the same parse as the first constructor, after handing the session to the base
        /// class.
        /// </summary>
        public SmpInfoECCState(ByteArray structure, Session session)
            :
            base(session)
        {
            fromByteArray(structure);
        }

        public uint Good
        {
            get { return _Good; }
            set { _Good = value; }
        }

        public uint OneErrorR
        {
            get { return _OneErrorR; }
            set { _OneErrorR = value; }
        }

        public uint OneErrorW
        {
            get { return _OneErrorW; }
            set { _OneErrorW = value; }
        }

        public uint Bad
        {
            get { return _Bad; }
            set { _Bad = value; }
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
            ByteArray.checkNullAndLength(structure, ClassInfo.FullName, 20);
            // The leading 32-bit value must be 5; any other sub-command is rejected.
            if (structure.read_u32_BE() != 5)
                throw new InvalidStructureException(ClassInfo.FullName, structure);

            // The counters sit at offsets 4, 8, 12 and 16. For example, the 32-bit value at offset
            // 16 becomes Bad, and swapping two reads would swap their counters.
            Good = structure.read_u32_BE();
            OneErrorR = structure.read_u32_BE();
            OneErrorW = structure.read_u32_BE();
            Bad = structure.read_u32_BE();
        }

        #endregion
    }

}
