/*
 * Decodes and encodes one fixed-size archive record from the SMP device, and splits downloaded
 * multi-record answers into such records. fromByteArray and toByteArray share one big-endian
 * layout: a leading zero byte, a millisecond timestamp, a 16-bit flags word, eight single bytes,
 * four 16-bit and four 32-bit values, then a tail of eight 16-bit counters and three 32-bit words
 * that is decoded only from full-length slices. getRangeBase walks every answer, cuts the bytes
 * after the status header into getArcLen-sized slices, builds a record from each and tallies empty
 * or invalid slices on the DownloadRequest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUADETOR.Communication;
using QUADETOR.Types;
using DevExpress.Xpo;
using QUADETOR;
using QUADETOR.Lib;

namespace QUADETOR.Structures.SMP
{
    [NonPersistent]
    public class SmpArchivePQMain: SmpArchiveBase
    {
        protected static new readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SmpArchivePQMain));

        private DateTime _time;
        [NonPersistent]
        public DateTime time { get { return _time; } set { _time = value; } }

        /// <summary>
        /// A record carries one timestamp, so its range starts and ends at the same instant.
        /// </summary>
        public override DateRange GetDateRange()
        {
            return new DateRange(time, time);
        }

        private UInt16 _flags;
        public UInt16 flags { get { return _flags; } set { _flags = value; } }
        private byte _f_always;
        public byte f_always { get { return _f_always; } set { _f_always = value; } }
        private byte _f_usualy;
        public byte f_usualy { get { return _f_usualy; } set { _f_usualy = value; } }
        private byte _f_below;
        public byte f_below { get { return _f_below; } set { _f_below = value; } }
        private byte _f_above;
        public byte f_above { get { return _f_above; } set { _f_above = value; } }

        private byte _U;
        public byte U { get { return _U; } set { _U = value; } }
        private byte _THD;
        public byte THD { get { return _THD; } set { _THD = value; } }
        private byte _flicker;
        public byte flicker { get { return _flicker; } set { _flicker = value; } }
        private byte _unbalance;
        public byte unbalance { get { return _unbalance; } set { _unbalance = value; } }
        private UInt16 _dU1;
        public UInt16 dU1 { get { return _dU1; } set { _dU1 = value; } }
        private UInt16 _dU2;
        public UInt16 dU2 { get { return _dU2; } set { _dU2 = value; } }
        private UInt16 _dU3;
        public UInt16 dU3 { get { return _dU3; } set { _dU3 = value; } }
        private UInt16 _dU4;
        public UInt16 dU4 { get { return _dU4; } set { _dU4 = value; } }
        private UInt32 _HarmU1;
        public UInt32 HarmU1 { get { return _HarmU1; } set { _HarmU1 = value; } }
        private UInt32 _HarmU2;
        public UInt32 HarmU2 { get { return _HarmU2; } set { _HarmU2 = value; } }
        private UInt32 _HarmU3;
        public UInt32 HarmU3 { get { return _HarmU3; } set { _HarmU3 = value; } }
        private UInt32 _HarmU4;
        public UInt32 HarmU4 { get { return _HarmU4; } set { _HarmU4 = value; } }

        /// <summary>
        /// These are plain public fields rather than properties. fromByteArray fills them only from
        /// a slice of exactly 73 bytes; otherwise they keep their previous values, which are zero
        /// on a freshly built record.
        /// </summary>
        public UInt16 HDOcompTotal1;
        public UInt16 HDOcompTotal2;
        public UInt16 HDOcompTotal3;
        public UInt16 HDOcompOK1;
        public UInt16 HDOcompOK2;
        public UInt16 HDOcompOK3;
        public UInt16 RVC_US;
        public UInt16 RVC_UM;

        [NonPersistent]
        public UInt32 Res3
        {
            get;
            set;
        }
        [NonPersistent]
        public UInt32 Res4
        {
            get;
            set;
        }
        [NonPersistent]
        public UInt32 Res5
        {
            get;
            set;
        }

        public override UInt16 getArcLen()
        {
            return 73;
        }

        public SmpArchivePQMain(Session session) : base(session) { }
        public SmpArchivePQMain() { }

        public SmpArchivePQMain(ByteArray baseStatus, ByteArray data, Session session)
            : base(baseStatus, session)
        {
            fromByteArray(data);
        }
        public SmpArchivePQMain(ByteArray baseStatus, ByteArray structure)
            : base(baseStatus) { fromByteArray(structure); }


        public override void fromByteArray(ByteArray data)
        {
            // Validation runs before any field is set. getRangeBase counts an
            // InvalidStructureException with message "EMPTY" as an empty slot and any other as a
            // bad record.
            SmpArchiveBase.checkZeroAndCRC(data);
            // Offset 0 is the leading byte that toByteArray writes as 0x00, so decoding starts at
            // the timestamp in offsets 1–8.
            data.counter = 1;
            time = QUADETORTime.milisecondsToTime(data.read_u64_BE());
            flags = data.read_u16_BE();
            f_always = data.read_u8();
            f_usualy = data.read_u8();
            f_below = data.read_u8();
            f_above = data.read_u8();

            U = data.read_u8();
            THD = data.read_u8();
            flicker = data.read_u8();
            unbalance = data.read_u8();

            dU1 = data.read_u16_BE();
            dU2 = data.read_u16_BE();
            dU3 = data.read_u16_BE();
            dU4 = data.read_u16_BE();

            HarmU1 = data.read_u32_BE();
            HarmU2 = data.read_u32_BE();
            HarmU3 = data.read_u32_BE();
            HarmU4 = data.read_u32_BE();

            // Only a full 73-byte slice carries the tail at offsets 43–70. For any other length,
            // decoding stops after HarmU4 at offset 42, and the tail fields are left as they were.
            if (data.bytes.Length == 73)
            {
                // The wire order interleaves total and OK per channel (Total1, OK1, Total2, OK2,
                // ...), not the declaration order; toByteArray must write them in this same order.
                HDOcompTotal1 = data.read_u16_BE();
                HDOcompOK1 = data.read_u16_BE();
                HDOcompTotal2 = data.read_u16_BE();
                HDOcompOK2 = data.read_u16_BE();
                HDOcompTotal3 = data.read_u16_BE();
                HDOcompOK3 = data.read_u16_BE();
                RVC_US = data.read_u16_BE();
                RVC_UM = data.read_u16_BE();
                Res3 = data.read_u32_BE();
                Res4 = data.read_u32_BE();
                Res5 = data.read_u32_BE();
            }
        }
        public override ByteArray toByteArray()
        {
            // Always writes the full layout including the tail, even for a record decoded from a
            // shorter slice, whose tail fields then go out with whatever values they hold.
            ByteArray b = new ByteArray(73);
            b.counter = 0;

            b.append_u8(0x00);
            b.append_u64_BE(QUADETORTime.timeToMiliseconds(time));
            b.append_u16_BE(flags);

            b.append_u8(f_always);
            b.append_u8(f_usualy);
            b.append_u8(f_below);
            b.append_u8(f_above);

            b.append_u8(U);
            b.append_u8(THD);
            b.append_u8(flicker);
            b.append_u8(unbalance);

            b.append_u16_BE(dU1);
            b.append_u16_BE(dU2);
            b.append_u16_BE(dU3);
            b.append_u16_BE(dU4);

            b.append_u32_BE(HarmU1);
            b.append_u32_BE(HarmU2);
            b.append_u32_BE(HarmU3);
            b.append_u32_BE(HarmU4);

            b.append_u16_BE(HDOcompTotal1);
            b.append_u16_BE(HDOcompOK1);
            b.append_u16_BE(HDOcompTotal2);
            b.append_u16_BE(HDOcompOK2);
            b.append_u16_BE(HDOcompTotal3);
            b.append_u16_BE(HDOcompOK3);
            b.append_u16_BE(RVC_US);
            b.append_u16_BE(RVC_UM);


            b.append_u32_BE(Res3);
            b.append_u32_BE(Res4);
            b.append_u32_BE(Res5);

            // The fields take 71 bytes (1+8+2+4+4+8+16+16+12), leaving two of the 73 bytes after
            // the last append; genCrc runs only once every field is in place.
            b.genCrc();
            return b;
        }

        /// <summary>
        /// Converts multimessage received from SMP to rows in database
        /// </summary>
        /// <param name="answers">List of messages received / used to detect what is the format of parameters</param>
        /// <param name="DR">Download request used to obtain answers</param>
        public static List<SmpArchiveBase> getRangeBase(List<MessageQuadetorLong> answers, DownloadRequest DR)
        {
            List<SmpArchiveBase> result = new List<SmpArchiveBase>();

            // getArcLen is an instance method, so a throwaway instance supplies the slice size.
            UInt16 Length = new SmpArchivePQMain().getArcLen();

            foreach (MessageQuadetorLong answer in answers)
            {
                try
                {
                    // Answers shorter than 20 bytes cannot hold the header plus any record bytes,
                    // so they are skipped.
                    if (answer.bytes.Length < 20) continue;
                    ByteArray baseStatus = answer.read_ByteArray(4, 19);
                    // Record slices start at offset 19, after the header region read into
                    // baseStatus.
                    answer.counter = 19;
                    // Number of whole slices in the answer, truncated: e.g. messageLength 161
                    // gives (161+4-19)/73 = 146/73 = 2 records, and a trailing partial slice is
                    // never read.
                    for (int j = 0; j < (answer.messageLength + 4 - 19) / Length; j++) 
                    {
                        try
                        {
                            result.Add(new SmpArchivePQMain(baseStatus, answer.read_ByteArray(Length)));
                        }
                        catch (QUADETOR.Communication.InvalidStructureException ex)
                        {
                            // EMPTY slices raise EmptyRecords and log at info level; other
                            // structure errors raise BadRecords and log at error level. The logged
                            // index is archiveStartAddress plus j, the slice position within the
                            // current answer.
                            if (ex.Message != "EMPTY")
                            {
                                log.Error("invalid archive structure   Rec:[" + (DR.archiveStartAddress + j).ToString() + "]");
                                log.Debug(ex);
                                DR.BadRecords++;
                            }
                            else
                            {
                                DR.EmptyRecords++;
                                log.Info("Empty region.  Rec:[" + (DR.archiveStartAddress + j).ToString() + "]");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any other failure abandons the rest of this answer only; records already
                    // added stay in result and the next answer is still processed.
                    log.Debug(ex.Message);
                }
            }
            return result;
        }
    }
}
