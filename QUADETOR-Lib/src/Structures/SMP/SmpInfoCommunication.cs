/*
 * Parses a 110-byte device block into seven timestamps and shows each one as a time-of-day string.
 * Each constructor that takes a ByteArray hands it to fromByteArray, so a wrong sub-command or a
 * failed read throws out of the constructor and no object is produced. The parameterless
 * constructor skips parsing and leaves all seven times at DateTime.MinValue. The block is
 * read-only: toByteArray always throws.
 */
using DevExpress.Xpo;
using QUADETOR.Communication;
using System;
namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Communication timestamps, sub-command 6; seven times are read after the sub-command, and the
    /// rest of the 110 bytes is not parsed.
    /// </summary>
    [NonPersistent]
    public class SmpInfoCommunication : QuadetorStructure
    {
        private DateTime _SomeCommunication;
        private DateTime _ModbusSomething;
        private DateTime _ModbusConnection;
        private DateTime _ModbusData;
        private DateTime _QuadetorLongSomething;
        private DateTime _QuadetorLongConnection;
        private DateTime _QuadetorLongData;
        private byte[] _CommData;
        private byte[] _DCommData;
        private string _CommBuffer;

        /// <summary>
        /// IMPLICIT
        /// </summary>
        public SmpInfoCommunication(ByteArray structure)
        {
            fromByteArray(structure);
        }
        /// <summary>
        /// Nothing is parsed here, so every time getter returns 00:00:00.000, which is the default
        /// DateTime formatted with HH:mm:ss.fff.
        /// </summary>
        public SmpInfoCommunication() : base() { }
        /// <summary>
        /// Passes the session to the base class before parsing; the parse itself is the same as in
        /// the constructor without a session.
        /// </summary>
        public SmpInfoCommunication(ByteArray structure, Session session)
            :
            base(session)
        {
            fromByteArray(structure);
        }

        public int MaxBufLength { get; set; }

        public string ASomeCommunication
        {
            // Only the time of day with milliseconds is shown; the date part is dropped.
            get { return _SomeCommunication.ToString("HH:mm:ss.fff"); }
        }

        public string Modbus1Something
        {
            get { return _ModbusSomething.ToString("HH:mm:ss.fff"); }
        }

        public string Modbus2Connection
        {
            get { return _ModbusConnection.ToString("HH:mm:ss.fff"); }
        }

        public string Modbus3Data
        {
            get { return _ModbusData.ToString("HH:mm:ss.fff"); }
        }

        public string QuadetorLong1Something
        {
            get { return _QuadetorLongSomething.ToString("HH:mm:ss.fff"); }
        }

        public string QuadetorLong2Connection
        {
            get { return _QuadetorLongConnection.ToString("HH:mm:ss.fff"); }
        }

        public string QuadetorLong3Data
        {
            get { return _QuadetorLongData.ToString("HH:mm:ss.fff"); }
        }

        public byte[] XCommData
        {
            get { return _CommData; }
        }

        public byte[] XDCommData
        {
            get { return _DCommData; }
        }

        public string XCommBuffer
        {
            get { return _CommBuffer; }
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
            // The whole 110-byte size is passed to checkNullAndLength before any read, although
            // only the sub-command and the seven timestamps are consumed.
            ByteArray.checkNullAndLength(structure, ClassInfo.FullName, 110);

            // Unlike the ECC and timing blocks, this one sets counter to 0 before the first read,
            // so the sub-command is taken from the start of the block.
            structure.counter = 0;
            if (structure.read_u32_BE() != 6)
                throw new InvalidStructureException(ClassInfo.FullName, structure);
            // The times are converted to local time before display.
            _SomeCommunication = structure.read_DateTime_BE().ToLocalTime();
            // These seven reads must keep their order, because each field takes the next timestamp
            // in the block: the Modbus three and then the QuadetorLong three follow the first
            // value.
            _ModbusSomething = structure.read_DateTime_BE().ToLocalTime();
            _ModbusConnection = structure.read_DateTime_BE().ToLocalTime();
            _ModbusData = structure.read_DateTime_BE().ToLocalTime();
            _QuadetorLongSomething = structure.read_DateTime_BE().ToLocalTime();
            _QuadetorLongConnection = structure.read_DateTime_BE().ToLocalTime();
            _QuadetorLongData = structure.read_DateTime_BE().ToLocalTime();
        }

        #endregion
    }

}
