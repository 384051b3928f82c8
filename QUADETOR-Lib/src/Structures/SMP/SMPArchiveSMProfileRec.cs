/*
 * Decodes and encodes one profile archive record from the SMP device and turns downloaded
 * multi-record answers into lists of such records. fromByteArray and toByteArray share one order:
 * a leading zero byte, a millisecond timestamp, thirteen big-endian 16-bit values, fifteen
 * big-endian floats, two single bytes and a final 16-bit value. getRangeBase slices each answer
 * after its status header, builds one record per slice with the caller's SxMProfile flag and
 * counts empty or invalid slices on the DownloadRequest. That flag is kept only in memory and
 * never enters the bytes.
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
    public class SmpArchiveSMProfileRec : SmpArchiveBase
    {
        /// <summary>
        /// Hides the inherited logger so this class's messages, including those of getRangeBase,
        /// carry its own type.
        /// </summary>
        protected static new readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SmpArchiveSMProfileRec));

        private DateTime _Time;

        /// <summary>
        /// Excluded from XPO persistence; this single timestamp serves as both ends of
        /// GetDateRange.
        /// </summary>
        [NonPersistent]
        public DateTime TimeN { get { return _Time; } set { _Time = value; } }
        private UInt16 _ULN1;
        public UInt16 ULN1 { get { return _ULN1; } set { _ULN1 = value; } }
        private UInt16 _ULN2;
        public UInt16 ULN2 { get { return _ULN2; } set { _ULN2 = value; } }
        private UInt16 _ULN3;
        public UInt16 ULN3 { get { return _ULN3; } set { _ULN3 = value; } }
        private UInt16 _ULN4;
        public UInt16 ULN4 { get { return _ULN4; } set { _ULN4 = value; } }
        private UInt16 _ULL1;
        public UInt16 ULL1 { get { return _ULL1; } set { _ULL1 = value; } }
        private UInt16 _ULL2;
        public UInt16 ULL2 { get { return _ULL2; } set { _ULL2 = value; } }
        private UInt16 _ULL3;
        public UInt16 ULL3 { get { return _ULL3; } set { _ULL3 = value; } }
        private UInt16 _I1;
        public UInt16 I1 { get { return _I1; } set { _I1 = value; } }
        private UInt16 _I2;
        public UInt16 I2 { get { return _I2; } set { _I2 = value; } }
        private UInt16 _I3;
        public UInt16 I3 { get { return _I3; } set { _I3 = value; } }
        private UInt16 _I4;
        public UInt16 I4 { get { return _I4; } set { _I4 = value; } }
        private UInt16 _f;
        public UInt16 f { get { return _f; } set { _f = value; } }
        private UInt16 _analog;
        public UInt16 analog { get { return _analog; } set { _analog = value; } }
        private float _P1;
        public float P1 { get { return _P1; } set { _P1 = value; } }
        private float _P2;
        public float P2 { get { return _P2; } set { _P2 = value; } }
        private float _P3;
        public float P3 { get { return _P3; } set { _P3 = value; } }
        private float _threeP;
        public float threeP { get { return _threeP; } set { _threeP = value; } }
        private float _P4;
        public float P4 { get { return _P4; } set { _P4 = value; } }
        private float _Q1;
        public float Q1 { get { return _Q1; } set { _Q1 = value; } }
        private float _Q2;
        public float Q2 { get { return _Q2; } set { _Q2 = value; } }
        private float _Q3;
        public float Q3 { get { return _Q3; } set { _Q3 = value; } }
        private float _threeQ;
        public float threeQ { get { return _threeQ; } set { _threeQ = value; } }
        private float _Q4;
        public float Q4 { get { return _Q4; } set { _Q4 = value; } }
        private float _S1;
        public float S1 { get { return _S1; } set { _S1 = value; } }
        private float _S2;
        public float S2 { get { return _S2; } set { _S2 = value; } }
        private float _S3;
        public float S3 { get { return _S3; } set { _S3 = value; } }
        private float _threeS;
        public float threeS { get { return _threeS; } set { _threeS = value; } }
        private float _S4;
        public float S4 { get { return _S4; } set { _S4 = value; } }
        private byte _PFLCount;
        public byte PFLCount { get { return _PFLCount; } set { _PFLCount = value; } }
        private byte _MinCycleDuration;
        public byte MinCycleDuration { get { return _MinCycleDuration; } set { _MinCycleDuration = value; } }
        private UInt16 _minute;
        public UInt16 minute { get { return _minute; } set { _minute = value; } }
        private bool _SxMProfile;
        /// <summary>
        /// Set by the constructors from the caller before decoding. Neither fromByteArray nor
        /// toByteArray touches it, so a round trip through bytes does not preserve it.
        /// </summary>
        [NonPersistent]
        public bool SxMProfileN { get { return _SxMProfile; } set { _SxMProfile = value; } }

        /// <summary>
        /// Fixed for every instance; it does not depend on any decoded value.
        /// </summary>
        public override int GetRecordPeriod()
        {
            return 600;
        }

        public override DateRange GetDateRange()
        {
            return new DateRange(TimeN, TimeN);
        }

        /// <summary>
        /// Slice size for getRangeBase and buffer size for toByteArray. The fields cover 99 bytes
        /// (1+8+26+60+2+2), so two bytes remain after the last append.
        /// </summary>
        public override UInt16 getArcLen()
        {
            return 95 + 6;
        }

        public SmpArchiveSMProfileRec(Session session) : base(session) { }
        public SmpArchiveSMProfileRec() { }

        public SmpArchiveSMProfileRec(ByteArray baseStatus, ByteArray data, bool SxMProfile, Session session)
            : base(baseStatus, session)
        {
            SxMProfileN = SxMProfile;
            fromByteArray(data);
        }
        public SmpArchiveSMProfileRec(ByteArray baseStatus, ByteArray structure, bool SxMProfile)
            : base(baseStatus) { SxMProfileN = SxMProfile; fromByteArray(structure); }

        public override void fromByteArray(ByteArray data)
        {
            // Validation runs before any field is set. Unlike SmpArchivePQMain there is no length
            // branch, so every accepted slice is decoded all the way through minute at offsets
            // 97–98.
            SmpArchiveBase.checkZeroAndCRC(data);
            // Offset 0 is the byte toByteArray writes as 0x00; the timestamp occupies offsets 1–8.
            data.counter = 1;
            TimeN = QUADETORTime.milisecondsToTime(data.read_u64_BE());
            // Thirteen 16-bit values fill offsets 9–34 in this order, which toByteArray repeats
            // exactly.
            ULN1 = data.read_u16_BE();
            ULN2 = data.read_u16_BE();
            ULN3 = data.read_u16_BE();
            ULN4 = data.read_u16_BE();
            ULL1 = data.read_u16_BE();
            ULL2 = data.read_u16_BE();
            ULL3 = data.read_u16_BE();
            I1 = data.read_u16_BE();
            I2 = data.read_u16_BE();
            I3 = data.read_u16_BE();
            I4 = data.read_u16_BE();
            f = data.read_u16_BE();
            analog = data.read_u16_BE();
            // Floats start at offset 35, four bytes each. threeP, threeQ and threeS sit between
            // the third and fourth value of their group, and toByteArray must keep that exact
            // order.
            P1 = data.read_float_BE();
            P2 = data.read_float_BE();
            P3 = data.read_float_BE();
            threeP = data.read_float_BE();
            P4 = data.read_float_BE();
            Q1 = data.read_float_BE();
            Q2 = data.read_float_BE();
            Q3 = data.read_float_BE();
            threeQ = data.read_float_BE();
            Q4 = data.read_float_BE();
            S1 = data.read_float_BE();
            S2 = data.read_float_BE();
            S3 = data.read_float_BE();
            threeS = data.read_float_BE();
            S4 = data.read_float_BE();
            // These two single bytes sit at offsets 95 and 96, right after the last float at
            // 91–94.
            PFLCount = data.read_u8();
            MinCycleDuration = data.read_u8();
            minute = data.read_u16_BE();
        }
        public override ByteArray toByteArray()
        {
            // The buffer size comes from getArcLen, so a change there changes the encoded length
            // too.
            ByteArray b = new ByteArray(getArcLen());
            b.counter = 0;
            b.append_u8(0x00);
            b.append_u64_BE(QUADETORTime.timeToMiliseconds(TimeN));
            b.append_u16_BE(ULN1);
            b.append_u16_BE(ULN2);
            b.append_u16_BE(ULN3);
            b.append_u16_BE(ULN4);
            b.append_u16_BE(ULL1);
            b.append_u16_BE(ULL2);
            b.append_u16_BE(ULL3);
            b.append_u16_BE(I1);
            b.append_u16_BE(I2);
            b.append_u16_BE(I3);
            b.append_u16_BE(I4);
            b.append_u16_BE(f);
            b.append_u16_BE(analog);
            b.append_float_BE(P1);
            b.append_float_BE(P2);
            b.append_float_BE(P3);
            b.append_float_BE(threeP);
            b.append_float_BE(P4);
            b.append_float_BE(Q1);
            b.append_float_BE(Q2);
            b.append_float_BE(Q3);
            b.append_float_BE(threeQ);
            b.append_float_BE(Q4);
            b.append_float_BE(S1);
            b.append_float_BE(S2);
            b.append_float_BE(S3);
            b.append_float_BE(threeS);
            b.append_float_BE(S4);
            b.append_u8(PFLCount);
            b.append_u8(MinCycleDuration);
            b.append_u16_BE(minute);
            // genCrc runs only after all 99 field bytes are in place.
            b.genCrc();
            return b;

        }
        /// <summary>
        /// Converts multimessage received from SMP to rows in database
        /// </summary>
        /// <param name="answers">List of messages received / used to detect what is the format of parameters</param>
        /// <param name="SxMProfile">Profile flag passed to every created record</param>
        /// <param name="DR">Download request used to obtain answers</param>
        public static List<SmpArchiveBase> getRangeBase(List<MessageQuadetorLong> answers, bool SxMProfile, DownloadRequest DR)
        {
            List<SmpArchiveBase> result = new List<SmpArchiveBase>();

            UInt16 Length = new SmpArchiveSMProfileRec().getArcLen(); // 95 + 6

            foreach (MessageQuadetorLong answer in answers)
            {
                try
                {
                    // Answers under 20 bytes are skipped before the header is read.
                    if (answer.bytes.Length < 20) continue;
                    ByteArray baseStatus = answer.read_ByteArray(4, 19);
                    // Slices begin at offset 19, after the header region copied into baseStatus.
                    answer.counter = 19;
                    // Count of whole slices: e.g. messageLength 217 gives (217+4-19)/101 = 202/101
                    // = 2, and any remainder shorter than 101 bytes is never read.
                    for (int j = 0; j < (answer.messageLength + 4 - 19) / Length; j++)
                    {
                        try
                        {
                            // All records from one answer share its baseStatus, and every record
                            // of this call gets the same SxMProfile flag.
                            result.Add(new SmpArchiveSMProfileRec(baseStatus, answer.read_ByteArray(Length), SxMProfile));
                        }
                        catch (QUADETOR.Communication.InvalidStructureException ex)
                        {
                            // EMPTY slices raise EmptyRecords with an info entry; other structure
                            // errors raise BadRecords with an error entry and a debug dump. The
                            // logged index is archiveStartAddress plus j, the slice position
                            // inside the current answer.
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
                    // Other exceptions end work on this answer only; earlier records remain in
                    // result and the next answer is still processed.
                    log.Debug(ex.Message);
                }
            }
            return result;
        }

    }


}
