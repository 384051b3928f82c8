/*
 * Handles raw archive memory read from a device. SmpInfoRAWarchive parses one 6144-byte block and
 * its address. SmpInfoRAWarchiveA works on a Data array that the caller sets. It checks a trailing
 * big-endian CRC and scans Data for records whose final word is the CRC of the bytes before it,
 * turning matches into SmpArchiveJaltaro or SmpArchiveLog objects. Its methods catch exceptions
 * and return false, null or whatever was found so far instead of throwing.
 */
using DevExpress.Xpo;
using QUADETOR.Communication;
using System;
using System.Collections.Generic;

namespace QUADETOR.Structures.SMP
{
    [NonPersistent]
    public class SmpInfoRAWarchive : QuadetorStructure
    {
        public uint adr;
        public byte[] Data;

        /// <summary>
        /// IMPLICIT
        /// </summary>
        public SmpInfoRAWarchive()
        {
        }
        public SmpInfoRAWarchive(ByteArray structure)
        {
            fromByteArray(structure);
        }
        public SmpInfoRAWarchive(ByteArray structure, Session session)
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
            // 6148 bytes = a 4-byte address + 6144 data bytes.
            ByteArray.checkNullAndLength(structure, ClassInfo.FullName, 6148);
            uint Xadr = structure.read_u32_BE();
            // Addresses below 1000 are rejected; the rest are stored less 1000, so 1005 becomes 5.
            if (Xadr < 1000) 
                throw new InvalidStructureException(ClassInfo.FullName, structure);
            adr = Xadr - 1000;
            Data = structure.read_Bytes(6144);
        }



        #endregion
    }

    public class SmpInfoRAWarchiveA      // TNS
    {
        public int OK_CRC { get; set; }
        public int ERR_CRC { get; set; }
        public int LEN { get; set; }
        public List<int> ERR_ADR { get; set; }
        public List<int> ERR_ADRy { get; set; }
        public List<int> ERR_ADRx { get; set; }
        public byte[] Data;

        /// <summary>
        /// IMPLICIT
        /// </summary>
        public SmpInfoRAWarchiveA()
        {
            OK_CRC = 0;
            ERR_CRC = 0;
            ERR_ADR = new List<int>();
            ERR_ADRy = new List<int>();
            ERR_ADRx = new List<int>();
        }
        public bool CheckCRC
        {
            get
            {
            try
            {
                if (Data == null) return false;
                ByteArray Ba= new ByteArray(Data);
                // The CRC is computed over the bytes before the last two and compared with those
                // two, read high byte first. A Data shorter than two bytes throws inside the try
                // and yields false.
                if (Ba.calcCrc(0,(ushort)(Data.Length-2)) == ((Data[Data.Length-2]<<8)|Data[Data.Length-1])) return true;
            }
            catch (Exception ) { }
            return false;
            }
        }

        public SmpArchiveMain GetArchive(SmpArcConfig arcConfig)
        {
            try
            {
                if (Data == null) return null;
                ByteArray Ba = new ByteArray(Data);
                if (Ba.calcCrc(0, (ushort)(Data.Length - 2)) != ((Data[Data.Length-2]<<8)|Data[Data.Length-1])) return null;
                // After the CRC check passes, only the first getArchiveLength() bytes are parsed.
                // Any exception, including one from SmpArchiveMain, returns null.
                int len = arcConfig.getArchiveLength();
                Ba.counter = 0;
                return new SmpArchiveMain(null, Ba.read_ByteArray((ushort)len), arcConfig);
            }
            catch (Exception ) { }
            return null;
        }

        /// <summary>
        /// A candidate window starts at any offset whose byte is 0. It is accepted when its stored
        /// final word is non-zero and equals the CRC of the bytes before it. Offsets are returned
        /// in ascending order, and an exception ends the scan with the matches found so far.
        /// </summary>
        public List<int> FindbyLengthAndCRC(int len)
        {
            List<int> adr = new List<int>();
            try
            {
                if (Data == null) return adr;
                ByteArray Ba = new ByteArray(Data);
                ushort Ycrc = 0;
                for (int i = 0; i <= Data.Length - len; i++)
                {
                    if (Data[i] == 0)
                    {
                        Ycrc = (ushort)((Data[i + len - 2]<<8) | Data[i + len - 1]);
                        if (Ycrc != 0)
                            if (Ycrc == Ba.calcCrc((ushort)i, (ushort)(i + len - 2)))
                            {
                                adr.Add(i);
                                // The scan jumps past an accepted window. With len 29 and a match
                                // at 100, the loop's increment makes 129 the next offset tried, so
                                // matches never overlap.
                                i = i + len - 1;
                            }

                    }
                }
            }
            catch (Exception ) { }
            return adr;
        }

        public List<SmpArchiveJaltaro> GetJaltaro()
        {
            List<SmpArchiveJaltaro> List1 = new List<SmpArchiveJaltaro>();
            try
            {
                // Records are 107 bytes. Xdata is allocated once and refilled from Data for each
                // matching offset before a new ByteArray is built on it.
                int len = 107;
                List<int> adr = FindbyLengthAndCRC(len);
                byte[] Xdata = new byte[len];
                ByteArray BLog = null;
                ByteArray b = null;
                for (int i = 0; i < adr.Count; i++)
                {
                    try
                    {
                        for (int j = 0; j < len; j++) Xdata[j] = Data[adr[i] + j];
                        b = new ByteArray(Xdata);
                        b.counter = 0;
                        // A record that fails to parse is skipped here, so the list holds only the
                        // records that parsed.
                        List1.Add(new SmpArchiveJaltaro(BLog, b));
                    }
                    catch (Exception ) { }
                }
            }
            catch (Exception ) { }
            return List1;
        }
        /// <summary>
        /// Same as GetJaltaro, but for 29-byte log records.
        /// </summary>
        public List<SmpArchiveLog> GetLog()
        {
            List<SmpArchiveLog> List1 = new List<SmpArchiveLog>();
            try
            {
                int len = 29;
                List<int> adr = FindbyLengthAndCRC(len);
                byte[] Xdata = new byte[len];
                ByteArray BLog = null;
                ByteArray b = null;
                for (int i = 0; i < adr.Count; i++)
                {
                    try
                    {
                        for (int j = 0; j < len; j++) Xdata[j] = Data[adr[i] + j];
                        b = new ByteArray(Xdata);
                        b.counter = 0;
                        // As in GetJaltaro, BLog stays null and a record that throws is left out.
                        List1.Add(new SmpArchiveLog(BLog, b));
                    }
                    catch (Exception ) { }
                }
            }
            catch (Exception ) { }
            return List1;
        }
    }
}
