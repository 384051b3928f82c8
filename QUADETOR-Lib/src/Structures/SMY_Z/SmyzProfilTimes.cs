/*
 * Converts a 24-byte profile timing block to and from a RAM error byte, two timestamps and a
 * 16-bit NomU value. fromByteArray reads these fields from offset 0 in order, and toByteArray
 * appends them in the same order. SmySetTime only holds a DateTime and has no byte conversion of
 * its own.
 */
using System;
using System.Windows.Forms;
using QUADETOR.Communication;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMY_Z
{
    /// <summary>
    /// Reads and writes 1+6+6+2 = 15 bytes of a 24-byte block; the rest is zero on write.
    /// </summary>
    public class SmyzProfileTimes : QuadetorStructure
    {
        /// <summary>
        /// This is the only constructor, so every instance starts from a parsed block.
        /// </summary>
        public SmyzProfileTimes(ByteArray structure)
        {
            fromByteArray(structure);
        }


        /// <summary>
        /// The byte after NomU is not read.
        /// </summary>
        public override void fromByteArray(ByteArray structure) //citu struktur
        {
            ByteArray.checkNullAndLength(structure, "SmyzProfileTimes", 24);
            // Offsets are RamErr 0, TimeDefProfil 1-6, TimeFullProfil 7-12 and NomU 13-14.
            structure.counter = 0;
            this.RamErr = structure.read_u8();
            // Each timestamp is a 6-byte device time converted by QUADETORTime.SMYZtimeToDateTime.
            // toByteArray reverses this with dateTimeToSMYZtime.
            this.TimeDefProfil = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
            this.TimeFullProfil = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
            // The value is big-endian, so bytes 0x00 0xE6 give 230.
            this.NomU = structure.read_u16_BE();

        }

        /////// PROPERTY //////
        private byte _RamErr;
        private DateTime _TimeDefProfil;
        private DateTime _TimeFullProfil;
        private UInt16 _NomU;

        public byte RamErr
        {
            get { return _RamErr; }
            set { SetPropertyValue("RamErr", ref this._RamErr, value); }
        }
        public DateTime TimeDefProfil
        {
            get { return _TimeDefProfil; }
            set { SetPropertyValue("TimeDefProfil", ref this._TimeDefProfil, value); }
        }
        public DateTime TimeFullProfil
        {
            get { return _TimeFullProfil; }
            set { SetPropertyValue("TimeFullProfil", ref this._TimeFullProfil, value); }
        }
        public UInt16 NomU
        {
            get { return _NomU; }
            set { SetPropertyValue("NomU", ref this._NomU, value); }
        }
        ////////////////////

        public override QUADETOR.Structures.ByteArray toByteArray() // zapis struktury
        {
            ByteArray ba = new ByteArray(24);
            // Fields are appended in read order, so they land at the offsets fromByteArray
            // expects.
            ba.append_u8(RamErr);
            ba.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(TimeDefProfil));
            ba.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(TimeFullProfil));
            ba.append_u16_BE(NomU);
            return ba;
        }
    }

    #region Class SmySetTime
    /// <summary>
    /// Trida pro nastaveni casu v zarizeni
    /// </summary>
    public class SmySetTime
    {
        #region Constructor
        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="Time">Nove nastaveny cas v zarizeni</param>
        public SmySetTime(DateTime Time)
        {
            this.Time = Time;
        }
        #endregion

        /// <summary>
        /// This is a public field with no change notification, set once by the constructor.
        /// </summary>
        public DateTime Time;
    }
    #endregion
}
