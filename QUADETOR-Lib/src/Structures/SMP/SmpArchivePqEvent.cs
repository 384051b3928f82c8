/*
 * Handles one voltage event archive record with phase, start and stop times, event type and an
 * extreme value, and splits device answers into such records. Each record starts with a byte
 * written as 0. Then come the phase stored zero-based, two big-endian u64 millisecond times, a
 * type byte and a big-endian float, and genCrc is called over the 25-byte buffer. fromByteArray
 * also accepts a 29-byte or longer form in which the extreme is held as a u64 and scaled.
 * getRangeBase works as in the Pmax record but with 25-byte slices.
 */
using QUADETOR.Communication;
using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using QUADETOR.Types;
using QUADETOR.Lib;

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Провал напряжения
    /// </summary>
    [NonPersistent]
    public class SmpArchivePqEvent : SmpArchiveBase
    {
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SmpArchivePqEvent));
        /// <summary>
        /// Phase as seen by callers: stored one-based here, zero-based in the record.
        /// </summary>
        private Byte _phase;
        private DateTime _Time;
        private DateTime _stopTime;
        /// <summary>
        /// Event type byte, copied unchanged between record and property.
        /// </summary>
        [NonPersistent] private Byte _type;
        private float _extreme;
        #region конструктори

        /// <summary>
        /// The event spans from TimeN to stopTimeN.
        /// </summary>
        public override DateRange GetDateRange()
        {
            return new DateRange(TimeN, stopTimeN);
        }
        /// <summary>
        /// 1 + 1 + 8 + 8 + 1 + 4 = 23, with the 25-byte total leaving 2 bytes for genCrc.
        /// </summary>
        public override ushort getArcLen()
        {
            return 25;
        }

        public SmpArchivePqEvent(DevExpress.Xpo.Session session) : base(session) { }
        public SmpArchivePqEvent() { }
        public SmpArchivePqEvent(ByteArray baseStatus, ByteArray data, DevExpress.Xpo.Session session) : base(baseStatus, session)
        {
            this.fromByteArray(data);
        }
        public SmpArchivePqEvent(ByteArray baseStatus, ByteArray structure) : base(baseStatus)
        {
            this.fromByteArray(structure);
        }
        #endregion
        /// <summary>
        /// Номер фазы
        /// </summary>
        [NonPersistent]
        public Byte phaseN { get => _phase; set => _phase = value; }
        /// <summary>
        /// Момент начала
        /// </summary>
        [NonPersistent]
        public DateTime TimeN { get => _Time; set => _Time = value; }
        /// <summary>
        /// Момент окончания
        /// </summary>
        [NonPersistent]
        public DateTime stopTimeN { get => _stopTime; set => _stopTime = value; }
        /// <summary>
        /// Тип события
        /// </summary>
        [NonPersistent]
        public Byte type { get => _type; set => _type = value; }
        /// <summary>
        /// Экстремум
        /// </summary>
        public float extreme { get => _extreme; set => _extreme = value; }

        /// <summary>
        /// Validates first, then reads from offset 1 past the lead byte. The record length picks
        /// how the extreme is decoded.
        /// </summary>
        public override void fromByteArray(ByteArray data)
        {
            SmpArchiveBase.checkZeroAndCRC(data);
            int bytesLen = data.bytes.Length;
            data.counter = 1;
            // Adds 1 to the stored phase; the Byte cast wraps 255 to 0, which toByteArray turns
            // back into 255.
            phaseN = (Byte)(data.read_u8() + 1);
            TimeN = QUADETORTime.milisecondsToTime(data.read_u64_BE());
            stopTimeN = QUADETORTime.milisecondsToTime(data.read_u64_BE());
            type = data.read_u8();
            // Records shorter than 29 bytes carry the extreme directly as a float. getRangeBase
            // always passes 25-byte slices, so it takes this branch.
            if (bytesLen < 29)
                extreme = data.read_float_BE();
            else
            {
                // Longer records carry a u64 instead, turned into the extreme by a square root and
                // fixed factors. Example: 1,000,000 gives sqrt 1000, then 1000 * 0.036224 *
                // 0.96323 / 8 ≈ 4.36.
                float uOwnMax = (float)Math.Sqrt(data.read_u64_BE());
                extreme = uOwnMax * 0.036224f * 0.96323f / 8f;
            }
        }

        /// <summary>
        /// Always writes the 25-byte float form, so a record read in the 29-byte form comes back
        /// shorter, with the scaled extreme stored as a plain float.
        /// </summary>
        public override ByteArray toByteArray()
        {
            var data = new ByteArray(25);  //собираем обратно
            data.append_u8(0);
            // Converts back to zero-based. A phaseN of 0 wraps to 255, which fromByteArray reads
            // back as 0.
            data.append_u8((Byte)(phaseN - 1));
            data.append_u64_BE(QUADETORTime.timeToMiliseconds(TimeN));
            data.append_u64_BE(QUADETORTime.timeToMiliseconds(stopTimeN));
            data.append_u8(type);
            data.append_float_BE(extreme);
            data.genCrc();
            return data;
        }

        /// <summary>
        /// Same splitting as the Pmax version: skip answers under 20 bytes, share the header as
        /// base status and parse whole 25-byte records after offset 19.
        /// </summary>
        public static List<SmpArchiveBase> getRangeBase(List<MessageQuadetorLong> answers, Lib.DownloadRequest DR)
        {
            List<SmpArchiveBase> r = new List<SmpArchiveBase>();
            ushort recLen = new SmpArchivePqEvent().getArcLen();
            foreach (MessageQuadetorLong answer in answers)
            {
                try
                {
                    //нечего обрабатывать, пропускаем
                    if (answer.bytes.Length < 20) continue;
                    //базовая структура, CRC16, sc, status,
                    ByteArray baseStatus = answer.read_ByteArray(4, 19);
                    answer.counter = 19;

                    // Example: messageLength 65 gives (65 + 4 - 19) / 25 = 2 records.
                    for (int i = 0; i < (answer.messageLength + 4 - 19) / recLen; i++)
                    {
                        try
                        {
                            r.Add(new SmpArchivePqEvent(baseStatus, answer.read_ByteArray(recLen)));
                        }
                        catch (InvalidStructureException e)
                        {
                            // "EMPTY" counts as an empty slot; any other structure error is logged
                            // as a bad record, and parsing continues either way.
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
                    // An unexpected exception drops the rest of this answer only.
                    log.Debug(e.Message);
                }
            }
            return r;
        }

        /// <summary>
        /// Shows only time of day with milliseconds, so events on different dates with the same
        /// clock time look alike.
        /// </summary>
        public override string ToString()
        {
            return TimeN.ToString("HH:mm:ss.fff") + "-" + stopTimeN.ToString("HH:mm:ss.fff") + ": " + phaseN + "; " +
                type + "; " + extreme;
        }
    }
}
