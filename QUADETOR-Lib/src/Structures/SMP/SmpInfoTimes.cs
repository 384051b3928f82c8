/*
 * Parses the 18-byte timing block with sub-command 2 into seven unsigned 16-bit fields, read
 * big-endian in wire order. Constructors that take a ByteArray parse immediately and let any
 * length or sub-command failure escape. The parameterless constructor leaves every field at 0. The
 * properties have public setters, but toByteArray always throws, so values set on them are never
 * sent back to the device. SmpInfoTimesMax parses the same layout under sub-command 4.
 */
using DevExpress.Xpo;
using QUADETOR.Communication;

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Timing block, sub-command 2: seven 16-bit times after the 4-byte sub-command, 4 + 7 * 2 = 18
    /// bytes.
    /// </summary>
    [NonPersistent]
    public class SmpInfoTimes : QuadetorStructure
    {
        private ushort _TimeAD;
        private ushort _TimeCalculation;
        private ushort _TimePowerS;
        private ushort _TimeDisplay;
        private ushort _TimeUserSet;
        private ushort _TimeErase;
        private ushort _TimeComm;

        /// <summary>
        /// IMPLICIT
        /// </summary>
        public SmpInfoTimes(ByteArray structure)
        {
            fromByteArray(structure);
        }
        public SmpInfoTimes() : base() { }
        /// <summary>
        /// Hands the session to the base class, then parses exactly as the constructor without a
        /// session does.
        /// </summary>
        public SmpInfoTimes(ByteArray structure, Session session)
            :
            base(session)
        {
            fromByteArray(structure);
        }

        public ushort TimeAD
        {
            get { return _TimeAD; }
            set { _TimeAD = value; }
        }

        public ushort TimeCalculation
        {
            get { return _TimeCalculation; }
            set { _TimeCalculation = value; }
        }

        public ushort TimePowerS
        {
            get { return _TimePowerS; }
            set { _TimePowerS = value; }
        }

        public ushort TimeDisplay
        {
            get { return _TimeDisplay; }
            set { _TimeDisplay = value; }
        }

        public ushort TimeUserSet
        {
            get { return _TimeUserSet; }
            set { _TimeUserSet = value; }
        }

        public ushort TimeErase
        {
            get { return _TimeErase; }
            set { _TimeErase = value; }
        }

        public ushort TimeComm
        {
            get { return _TimeComm; }
            set { _TimeComm = value; }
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
            // The size of 18 covers the 4-byte sub-command plus seven 2-byte values, and the reads
            // below consume all 18 bytes, so nothing follows the last field.
            ByteArray.checkNullAndLength(structure, ClassInfo.FullName, 18);
            // The leading 32-bit value must be 2; any other sub-command is rejected.
            if (structure.read_u32_BE() != 2)
                throw new InvalidStructureException(ClassInfo.FullName, structure);
            // Fields are read in wire order, so the read order must not change.
            TimeAD = structure.read_u16_BE();
            // Offsets run in steps of 2 from offset 4. TimeCalculation is bytes 6 and 7,
            // TimePowerS is bytes 8 and 9, and so on until TimeComm at bytes 16 and 17, the last
            // two bytes.
            TimeCalculation = structure.read_u16_BE();
            TimePowerS = structure.read_u16_BE();
            TimeDisplay = structure.read_u16_BE();
            TimeUserSet = structure.read_u16_BE();
            TimeErase = structure.read_u16_BE();
            TimeComm = structure.read_u16_BE();
        }

        #endregion
    }

}
