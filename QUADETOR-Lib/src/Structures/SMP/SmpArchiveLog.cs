/*
 * Decodes and encodes event log records from a device archive. Each record holds a status byte, a
 * 16-bit event type, start and end times as millisecond counts and one more 64-bit value, followed
 * by a checksum. getRangeBase cuts each answer message into 29-byte slices from offset 19 and
 * builds a record from each through the decoding constructors, which call fromByteArray after the
 * base takes the message's status bytes. fromByteArray rejects a slice through
 * SmpArchiveBase.checkZeroAndCRC before reading, and getRangeBase counts such rejections on the
 * DownloadRequest as empty or bad. toByteArray writes the same layout back.
 */
using System;
using System.Collections.Generic;
using QUADETOR.Lib;
using QUADETOR.Types;
using QUADETOR.Communication;
using DevExpress.Xpo;

namespace QUADETOR.Structures.SMP
{
    #region class SmpArchiveLog
    /// <summary>
    /// Event log record: event type, start and end time and one additional 64-bit value, 29 bytes
    /// in all.
    /// </summary>
    [NonPersistent]
    public class SmpArchiveLog : SmpArchiveBase
    {
        #region PRIVATE
        /// <summary>
        /// Every property of this class is marked NonPersistent, and the event type's backing field
        /// also carries the attribute.
        /// </summary>
        [NonPersistent]
        private UInt16 _EventType;
        private DateTime _StartTime;
        private DateTime _EndTime;
        private UInt64 _Additional;

        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SmpArchiveLog));
        /// <summary>
        /// The range covers the event from StartTime to EndTime.
        /// </summary>
        public override QUADETOR.Types.DateRange GetDateRange()
        {
            return new QUADETOR.Types.DateRange(this.StartTime, this.EndTime);
        }

        #endregion
        #region INTERFACES

        /// <summary>
        /// 1 status byte + 2 type bytes + three 8-byte fields = 27, plus 2 bytes of checksum makes
        /// 29.
        /// </summary>
        public override ushort getArcLen()
        {
            return 29;
        }
        #endregion
        #region CONSTRUCTORS
        public SmpArchiveLog(Session session) : base(session) { }
        public SmpArchiveLog()
            : base()
        {
        }
		/// <summary>
		/// An InvalidStructureException from fromByteArray escapes these constructors, so no record
		/// object exists for a rejected slice; getRangeBase relies on this to skip it.
		/// </summary>
		public SmpArchiveLog(ByteArray baseStatus, ByteArray data, Session session)
            : base(baseStatus, session)
        {
            fromByteArray(data);
        }
		public SmpArchiveLog(ByteArray baseArray, ByteArray structure) : base(baseArray) 
        { 
            fromByteArray(structure); 
        }
		#endregion

        #region PUBLIC_GET_SET
        [NonPersistent]
        public UInt16 EventType
        {
            get { return _EventType; }
            set { _EventType = value; }
        }
        [NonPersistent]
        public DateTime StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }
        [NonPersistent]
        public DateTime EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }
        [NonPersistent]
        public UInt64 AdditionalN 
        {
            get { return _Additional;}
            set {_Additional = value;}
        }
        #endregion
        /// <summary>
        /// Names the calibration form (ENVIS.Daq) gives the log's clock events: the time changed and the clock
        /// (RTC) set, with the device log codes of SMP4hard.logEvents.
        /// </summary>
        public enum EEventTypes : ushort
        {
            ChangeTime = (ushort)SMP4hard.logEvents.TIME_CHANGED,
            ChangeRTC = (ushort)SMP4hard.logEvents.TIME_SET
        }
        #region PUBLIC_METHODS
        public override void fromByteArray(ByteArray data)
        {
            // Runs before any property is set, so a rejected slice never yields a half-filled
            // record.
            SmpArchiveBase.checkZeroAndCRC(data);
            data.counter = 1; // pominiecie statusu

            // The fields follow the status byte in this fixed big-endian order: 2 + 8 + 8 + 8
            // bytes end at offset 27, leaving the 2 checksum bytes unread.
            EventType = data.read_u16_BE();
            StartTime = QUADETORTime.milisecondsToTime(data.read_u64_BE());
            EndTime = QUADETORTime.milisecondsToTime(data.read_u64_BE());
            AdditionalN = data.read_u64_BE();
        }


        /// <summary>
        /// The field order must match fromByteArray; the status byte is written as zero and the
        /// checksum is generated over the rest.
        /// </summary>
        public override ByteArray toByteArray()
        {
            // The buffer length comes from getArcLen via a temporary instance, so it follows any
            // change there; the appends fill 27 of the 29 bytes before genCrc.
            ByteArray data = new ByteArray((int)(new SmpArchiveLog()).getArcLen());
            data.counter = 0;

            data.append_u8((byte)0);
            data.append_u16_BE(EventType);
            data.append_u64_BE(QUADETORTime.timeToMiliseconds(StartTime));
            data.append_u64_BE(QUADETORTime.timeToMiliseconds(EndTime));
            data.append_u64_BE(AdditionalN);
            data.genCrc();

            return data;
        }

        /// <summary>
        /// Decodes every answer as event log records; bad and empty records are counted on the
        /// request and skipped.
        /// </summary>
        public static List<SmpArchiveBase> getRangeBase(List<MessageQuadetorLong> answers, QUADETOR.Lib.DownloadRequest DR)
        {
            List<SmpArchiveBase> archList = new List<SmpArchiveBase>();
            // A throwaway instance provides the 29-byte record length because getArcLen is an
            // instance method.
            ushort ARCLEN = (new SmpArchiveLog()).getArcLen();
            foreach (MessageQuadetorLong message in answers)
            {
                try
                {
                    // Messages under 20 bytes are skipped silently, since the records begin at
                    // offset 19.
                    if (message.bytes.Length < 20)
                    {
                        continue;
                    }
                    ByteArray statBytes = message.read_ByteArray(4, 19);
                    message.counter = 19;
                    // With messageLength 229, (229 + 4 - 19) / 29 = 214 / 29 = 7 records, and the
                    // remaining 11 bytes are ignored. i restarts at zero for each message, so
                    // logged record numbers are relative to the message.
                    for (int i = 0; i < ((message.messageLength + 4 - 19) / ARCLEN); i++)
                    {
                        try
                        {
                            archList.Add(new SmpArchiveLog(statBytes,
                                message.read_ByteArray(ARCLEN)));
                        }
                        catch (InvalidStructureException e)
                        {
                            // Only the exact text EMPTY counts as an empty region; any other
                            // message text makes it a bad record.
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
                    // Other exceptions end work on this message only; records decoded from it
                    // earlier stay in the list, and nothing is counted on DR.
                    log.Debug(e.Message);
                }
            }

            return archList;
        }
        #endregion
    }
    #endregion
}
