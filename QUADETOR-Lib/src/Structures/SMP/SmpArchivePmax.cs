/*
 * Handles one fixed-length archive record holding a timestamp and a PmaxMonth float, and splits
 * device answers into such records. Each record starts with a byte written as 0, then a big-endian
 * u64 millisecond time and a big-endian float; genCrc is called over the 15-byte buffer.
 * fromByteArray validates with checkZeroAndCRC before reading, and toByteArray rebuilds the same
 * layout. getRangeBase walks a list of answers, turns every recLen-sized slice after the header
 * into a record, and counts empty and bad slices on the download request.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Архивная запись максимальной мощности
    /// </summary>
    [NonPersistent]
    public class SmpArchivePmax : SmpArchiveBase
    {
        /// <summary>
        /// One logger shared by all instances; getRangeBase uses it from a static context.
        /// </summary>
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SmpArchivePmax));
        private DateTime _Time;
        private float _PmaxMonth;
        #region конструктори

        /// <summary>
        /// A Pmax record marks one instant, so the range starts and ends at TimeN.
        /// </summary>
        public override DateRange GetDateRange()
        {
            return new DateRange(TimeN, TimeN);
        }
        /// <summary>
        /// 1 lead byte + 8 time + 4 float = 13, with the 15-byte total leaving 2 bytes for the
        /// genCrc step.
        /// </summary>
        public override ushort getArcLen()
        {
            return 15;
        }
        public SmpArchivePmax() { }
        public SmpArchivePmax(DevExpress.Xpo.Session session) : base(session) { }
        public SmpArchivePmax(ByteArray baseStatus, ByteArray data, DevExpress.Xpo.Session session) : base(baseStatus, session)
        {
            this.fromByteArray(data);
        }
        public SmpArchivePmax(ByteArray baseArray, ByteArray structure) : base(baseArray)
        {
            this.fromByteArray(structure);
        }
        #endregion
        [NonPersistent]
        public DateTime TimeN { get => _Time; set => _Time = value; }
        public float PmaxMonth { get => _PmaxMonth; set => _PmaxMonth = value; }

        /// <summary>
        /// The check runs before any field is read, so an empty or corrupt record throws and leaves
        /// the fields untouched.
        /// </summary>
        public override void fromByteArray(ByteArray data)
        {
            SmpArchiveBase.checkZeroAndCRC(data);
            // Skips the lead byte, which toByteArray writes as 0.
            data.counter = 1;
            // The device time is a u64 count of milliseconds, converted by QUADETORTime.
            TimeN = QUADETORTime.milisecondsToTime(data.read_u64_BE());
            PmaxMonth = data.read_float_BE();
        }

        public override ByteArray toByteArray()
        {
            // The buffer is sized from getArcLen, and counter is reset so the appends start at
            // offset 0.
            var data = new ByteArray((int)getArcLen()) { counter = 0 };  //собираем обратно
            data.append_u8(0);
            data.append_u64_BE(QUADETORTime.timeToMiliseconds(TimeN));
            data.append_float_BE(PmaxMonth);
            // Done last, so the check covers the lead byte, time and float.
            data.genCrc();
            return data;
        }


        /// <summary>
        /// Skips answers shorter than 20 bytes. Every record in an answer shares the same base
        /// status header.
        /// </summary>
        public static List<SmpArchiveBase> getRangeBase(List<MessageQuadetorLong> answers, Lib.DownloadRequest DR)
        {
            List<SmpArchiveBase> r = new List<SmpArchiveBase>();
            ushort recLen = new SmpArchivePmax().getArcLen();
            foreach (MessageQuadetorLong answer in answers)
            {
                try
                {
                    //нечего обрабатывать, пропускаем
                    if (answer.bytes.Length < 20) continue;
                    //базовая структура, CRC16, sc, status,
                    ByteArray baseStatus = answer.read_ByteArray(4, 19);
                    // Moves the read position just past the header so the first record slice
                    // starts at offset 19.
                    answer.counter = 19;

                    // Number of whole records after the header. Example: messageLength 45 gives
                    // (45 + 4 - 19) / 15 = 2; a leftover partial record is ignored.
                    for (int i = 0; i < (answer.messageLength + 4 - 19) / recLen; i++)
                    {
                        try
                        {
                            r.Add(new SmpArchivePmax(baseStatus, answer.read_ByteArray(recLen)));
                        }
                        catch (InvalidStructureException e)
                        {
                            // The message text "EMPTY" tells an empty slot apart from a bad
                            // record; both are counted on DR, and parsing goes on with the next
                            // slice.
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
                    // Any other exception drops the rest of this answer; the loop carries on with
                    // the next answer.
                    log.Debug(e.Message);
                }
            }
            return r;
        }
    }
}
