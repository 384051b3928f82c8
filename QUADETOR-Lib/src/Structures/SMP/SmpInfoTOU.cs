/*
 * Parses a block sent by the device that has a leading tag of 3 and one timestamp. The timestamp
 * is kept as the time elapsed since a fixed base date. Writing it back is not supported.
 */
using DevExpress.Xpo;
using QUADETOR.Communication;
using QUADETOR.Types;
using System;

namespace QUADETOR.Structures.SMP
{
    [NonPersistent]
    public class SmpInfoTOU : QuadetorStructure
    {
        private TimeSpan _TOU;

        /// <summary>
        /// IMPLICIT
        /// </summary>
        public SmpInfoTOU(ByteArray structure)
        {
            fromByteArray(structure);
        }
        public SmpInfoTOU() : base() { }
        public SmpInfoTOU(ByteArray structure, Session session)
            :
            base(session)
        {
            fromByteArray(structure);
        }

        public TimeSpan TOU
        {
            get { return _TOU; }
            set { _TOU = value; }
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
            // 12 bytes: the 4-byte tag, then the timestamp.
            ByteArray.checkNullAndLength(structure, ClassInfo.FullName, 12);
            if (structure.read_u32_BE() != 3)
                throw new InvalidStructureException(ClassInfo.FullName, structure);

            // Subtracting the base gives a TimeSpan. A timestamp one day and one hour after the
            // base yields 1.01:00:00, and one before the base gives a negative span.
            DateTime basedate = new DateTime(2000, 1, 1, 0, 0, 0);
            TOU = (structure.read_DateTime_BE()).Subtract(basedate);
        }

        #endregion
    }

}
