/*
 * Decodes and encodes one kind of archive record read from a device. The record holds a status
 * byte, a millisecond timestamp and 24 big-endian 32-bit counters, and ends with a checksum. The
 * static getRangeBase walks each downloaded answer message and cuts it into fixed-length slices
 * sized by getArcLen. It hands each slice, together with the message's shared status bytes, to the
 * decoding constructor, which calls fromByteArray. fromByteArray validates the slice through
 * SmpArchiveBase.checkZeroAndCRC before reading, so a rejected slice surfaces as an
 * InvalidStructureException that getRangeBase counts on the DownloadRequest as empty or bad.
 * toByteArray writes the same layout back, and setDefault marks every counter as having no value.
 */
using System;
using System.Collections.Generic;
using QUADETOR.Lib;
using QUADETOR.Types;
using QUADETOR.Communication;
using DevExpress.Xpo;
using QUADETOR.Lib.SMP;

namespace QUADETOR.Structures.SMP
{
    #region class SmpArchiveJaltaro
    /// <summary>
    /// Meter reading record: a timestamp followed by 24 unsigned 32-bit counters, 107 bytes in all.
    /// </summary>
    [NonPersistent]
    public class SmpArchiveJaltaro : SmpArchiveBase
    {
        #region PRIVATE
        private DateTime _Time;
        /// <summary>
        /// The 24 counters form eight groups with the suffixes 0, 1 and 2; fromByteArray,
        /// toByteArray and setDefault all handle them in this declaration order, which is also
        /// their order in the byte layout.
        /// </summary>
        private UInt32 _I0;
        private UInt32 _I1;
        private UInt32 _I2;
        private UInt32 _E0;
        private UInt32 _E1;
        private UInt32 _E2;
        private UInt32 _L0;
        private UInt32 _L1;
        private UInt32 _L2;
        private UInt32 _C0;
        private UInt32 _C1;
        private UInt32 _C2;
        private UInt32 _IT0;
        private UInt32 _IT1;
        private UInt32 _IT2;
        private UInt32 _ET0;
        private UInt32 _ET1;
        private UInt32 _ET2;
        private UInt32 _LT0;
        private UInt32 _LT1;
        private UInt32 _LT2;
        private UInt32 _CT0;
        private UInt32 _CT1;
        private UInt32 _CT2;
        /// <summary>
        /// Static and shared by all instances, so the static getRangeBase can log without a record;
        /// each rejected slice gets an Error line carrying its record number.
        /// </summary>
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SmpArchiveJaltaro));
        /// <summary>
        /// A record holds a single timestamp, so its range starts and ends at TimeNDB.
        /// </summary>
        public override QUADETOR.Types.DateRange GetDateRange()
        {
            return new QUADETOR.Types.DateRange(this.TimeNDB, this.TimeNDB);
        }

        #endregion

        #region INTERFACES

        /// <summary>
        /// 1 status byte + 8 time bytes + 24 x 4 counter bytes = 105, plus 2 bytes of checksum
        /// makes 107.
        /// </summary>
        public override ushort getArcLen()
        {
            return 107;
        }
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Used when a session is supplied without data; nothing is decoded, so this class's fields
        /// stay at their type defaults.
        /// </summary>
        public SmpArchiveJaltaro(Session session) : base(session) { }
        public SmpArchiveJaltaro():base(){ }
        /// <summary>
        /// The status bytes go to the base first, then fromByteArray fills the fields; an
        /// InvalidStructureException thrown while decoding leaves the constructor, so no object
        /// exists for a rejected slice, which is how getRangeBase drops it.
        /// </summary>
        public SmpArchiveJaltaro(ByteArray baseStatus, ByteArray data)
            : base(baseStatus)
        {
            fromByteArray(data);
        }
        public SmpArchiveJaltaro(ByteArray baseStatus, ByteArray data, Session session)
            : base(baseStatus, session)
        {
            fromByteArray(data);
        }

        #endregion
        #region STATIC_METHODS
        /// <summary>
        /// Decodes every answer as meter reading records. Unlike the shared factory, a bad record
        /// is counted and skipped; decoding never stops early.
        /// </summary>
        public static List<SmpArchiveBase> getRangeBase(List<MessageQuadetorLong> answers, QUADETOR.Lib.DownloadRequest DR)
        {
            List<SmpArchiveBase> archList = new List<SmpArchiveBase>();
            // getArcLen is an instance override, so a throwaway instance supplies the record
            // length (107), used both for the loop count and for each slice.
            ushort ARCLEN = (new SmpArchiveJaltaro()).getArcLen();
            
            foreach (MessageQuadetorLong message in answers)
            {
                try
                {
                    // Messages shorter than 20 bytes are skipped without logging or counting; such
                    // a message has no byte at offset 19, where the records begin.
                    if (message.bytes.Length < 20)
                    {
                        continue;
                    }
                    // The same status slice is given to every record decoded from this message,
                    // and the counter is then set to 19 so that each read_ByteArray(ARCLEN) below
                    // takes the next consecutive record.
                    ByteArray statBytes = message.read_ByteArray(4, 19);
                    message.counter = 19;
                    // Integer division drops any trailing partial record: with messageLength 229,
                    // (229 + 4 - 19) / 107 = 214 / 107 = 2 records. i restarts at zero for each
                    // message, so the logged record number is archiveStartAddress plus the
                    // position within this message.
                    for (int i = 0; i < ((message.messageLength + 4 - 19) / ARCLEN); i++)
                    {
                        try
                        {
                            archList.Add(new SmpArchiveJaltaro(statBytes, message.read_ByteArray(ARCLEN)));
                        }
                        catch (InvalidStructureException e)
                        {
                            // A blank record is signalled by the exact message text EMPTY, and any
                            // other text counts as a bad record; in both cases the loop moves on
                            // to the next slice.
                            if (e.Message != "EMPTY")
                            {
                                log.Error("invalid archive structure   Rec:[" + (DR.archiveStartAddress + i).ToString() + "]");
                                log.Debug(e);
                                DR.BadRecords++;
                            }
                            else 
                            {
                                DR.EmptyRecords++;
                                log.Info("Empty region.  Rec:[" + (DR.archiveStartAddress + i).ToString() + "]");
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any other failure abandons the rest of this message only; records already
                    // added from it stay in the list, and nothing is counted on DR.
                    log.Debug(e.Message);
                }
            }

            return archList;
        }

        #endregion
        #region PUBLIC_GET_SET
        /// <summary>
        /// The timestamp is excluded from persistence by NonPersistent, unlike the counters, which
        /// carry only a NullValue mapping; 4294967295 is UInt32.MaxValue.
        /// </summary>
        [NonPersistent]
        public DateTime TimeNDB
        {
            get { return _Time; }
            set { _Time = value; }
        }
        /// <summary>
        /// 0xFFFFFFFF stands for no value when the record is stored, and setDefault fills every
        /// counter with it.
        /// </summary>
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 I0
        {
            get { return _I0; }
            set { _I0 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 I1
        {
            get { return _I1; }
            set { _I1 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 I2
        {
            get { return _I2; }
            set { _I2 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 E0
        {
            get { return _E0; }
            set { _E0 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 E1
        {
            get { return _E1; }
            set { _E1 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 E2
        {
            get { return _E2; }
            set { _E2 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 L0
        {
            get { return _L0; }
            set { _L0 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 L1
        {
            get { return _L1; }
            set { _L1 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 L2
        {
            get { return _L2; }
            set { _L2 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 C0
        {
            get { return _C0; }
            set { _C0 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 C1
        {
            get { return _C1; }
            set { _C1 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 C2
        {
            get { return _C2; }
            set { _C2 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 IT0
        {
            get { return _IT0; }
            set { _IT0 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 IT1
        {
            get { return _IT1; }
            set { _IT1 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 IT2
        {
            get { return _IT2; }
            set { _IT2 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 ET0
        {
            get { return _ET0; }
            set { _ET0 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 ET1
        {
            get { return _ET1; }
            set { _ET1 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 ET2
        {
            get { return _ET2; }
            set { _ET2 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 LT0
        {
            get { return _LT0; }
            set { _LT0 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 LT1
        {
            get { return _LT1; }
            set { _LT1 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 LT2
        {
            get { return _LT2; }
            set { _LT2 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 CT0
        {
            get { return _CT0; }
            set { _CT0 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 CT1
        {
            get { return _CT1; }
            set { _CT1 = value; }
        }
        [NullValue(typeof(UInt32), "4294967295")]
        public UInt32 CT2
        {
            get { return _CT2; }
            set { _CT2 = value; }
        }
        #endregion
        #region PUBLIC_METHODS
        public override void fromByteArray(ByteArray data)
        {
            // The check must run before any field is read so that blank or corrupt records throw
            // instead of producing readings; reading then resumes after the status byte.
            SmpArchiveBase.checkZeroAndCRC(data);
            data.counter = 1;

            // The time is a big-endian 64-bit millisecond count converted by QUADETORTime, and 24
            // counters of 4 bytes follow. Reading ends at offset 1 + 8 + 96 = 105, so the 2
            // checksum bytes are left unread.
            TimeNDB = QUADETORTime.milisecondsToTime(data.read_u64_BE());
            I0 = data.read_u32_BE();
            I1 = data.read_u32_BE();
            I2 = data.read_u32_BE();
            E0 = data.read_u32_BE();
            E1 = data.read_u32_BE();
            E2 = data.read_u32_BE();
            L0 = data.read_u32_BE();
            L1 = data.read_u32_BE();
            L2 = data.read_u32_BE();
            C0 = data.read_u32_BE();
            C1 = data.read_u32_BE();
            C2 = data.read_u32_BE();
            IT0 = data.read_u32_BE();
            IT1 = data.read_u32_BE();
            IT2 = data.read_u32_BE();
            ET0 = data.read_u32_BE();
            ET1 = data.read_u32_BE();
            ET2 = data.read_u32_BE();
            LT0 = data.read_u32_BE();
            LT1 = data.read_u32_BE();
            LT2 = data.read_u32_BE();
            CT0 = data.read_u32_BE();
            CT1 = data.read_u32_BE();
            CT2 = data.read_u32_BE();
        }
        /// <summary>
        /// Only the 24 counters are reset; TimeNDB keeps whatever value it had, so toByteArray
        /// afterwards writes that time with every counter as 0xFFFFFFFF.
        /// </summary>
        public void setDefault()
        {
            I0 = 0xffffffff;
            I1 = 0xffffffff;
            I2 = 0xffffffff;
            E0 = 0xffffffff;
            E1 = 0xffffffff;
            E2 = 0xffffffff;
            L0 = 0xffffffff;
            L1 = 0xffffffff;
            L2 = 0xffffffff;
            C0 = 0xffffffff;
            C1 = 0xffffffff;
            C2 = 0xffffffff;
            IT0 = 0xffffffff;
            IT1 = 0xffffffff;
            IT2 = 0xffffffff;
            ET0 = 0xffffffff;
            ET1 = 0xffffffff;
            ET2 = 0xffffffff;
            LT0 = 0xffffffff;
            LT1 = 0xffffffff;
            LT2 = 0xffffffff;
            CT0 = 0xffffffff;
            CT1 = 0xffffffff;
            CT2 = 0xffffffff;
        }


        /// <summary>
        /// Writes the fields in the same order fromByteArray reads them, with a zero status byte
        /// first and the checksum last, so that the result decodes back to the same record.
        /// </summary>
        public override ByteArray toByteArray()
        {
            // The capacity is fixed at 107 here rather than taken from getArcLen, so the two must
            // change together. The appends fill 105 bytes, and genCrc runs only after every field
            // is in place.
            ByteArray data = new ByteArray(107);
            data.counter = 0;

            data.append_u8((byte)0);
            data.append_u64_BE(QUADETORTime.timeToMiliseconds(TimeNDB));
            data.append_u32_BE(I0);
            data.append_u32_BE(I1);
            data.append_u32_BE(I2);
            data.append_u32_BE(E0);
            data.append_u32_BE(E1);
            data.append_u32_BE(E2);
            data.append_u32_BE(L0);
            data.append_u32_BE(L1);
            data.append_u32_BE(L2);
            data.append_u32_BE(C0);
            data.append_u32_BE(C1);
            data.append_u32_BE(C2);
            data.append_u32_BE(IT0);
            data.append_u32_BE(IT1);
            data.append_u32_BE(IT2);
            data.append_u32_BE(ET0);
            data.append_u32_BE(ET1);
            data.append_u32_BE(ET2);
            data.append_u32_BE(LT0);
            data.append_u32_BE(LT1);
            data.append_u32_BE(LT2);
            data.append_u32_BE(CT0);
            data.append_u32_BE(CT1);
            data.append_u32_BE(CT2);
            data.genCrc();
            return data;
        }
        #endregion

    }
    #endregion
}
