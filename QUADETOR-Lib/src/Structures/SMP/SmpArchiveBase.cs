/*
 * Decodes archive download answers from a device into typed archive record objects. Each answer
 * starts with a status block at offset 4; fromBaseStatusArray reads the archive type, capacity and
 * current record index from it. ArchiveListFactory uses the archive type to pick the record length
 * and record class, then cuts the area after the status block into fixed-length slices. The
 * cycling properties turn the current index into one or two record ranges of a ring buffer.
 * checkZeroAndCRC throws InvalidStructureException with message EMPTY for a uniform 0x00 or 0xFF
 * block, and with another message otherwise; the factory counts these as empty or bad records on
 * the DownloadRequest.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpo;

using log4net;
using QUADETOR.Lib;
using QUADETOR.Communication;
using QUADETOR.Types;
using QUADETOR.Lib.SMP;

namespace QUADETOR.Structures.SMP
{
    [NonPersistent]
    public class SmpArchiveBase : QuadetorStructure
    {
        #region PUBLIC VARIABLES
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(AbstractChannel));
        /// <summary>
        /// Signed on purpose: a negative value marks a wrapped archive, as isCycling and the range
        /// properties read it.
        /// </summary>
        private int _curRec;
        /// <summary>
        /// Twenty-six names that mix localized resources with literal strings.
        /// </summary>
        public static readonly string[] archiveNames = new string[] { Resources.GlobalTR.MainArchive, Resources.GlobalTR.SProfile, Resources.GlobalTR.MProfile, 
            Resources.GlobalTR.Log, Resources.GlobalTR.PQMain, Resources.GlobalTR.VoltageEvent, Resources.GlobalTR.ElectricityMeter, Resources.GlobalTR.Pmax, 
            Resources.GlobalTR.PQOscillogram, Resources.GlobalTR.PQEventTrend, Resources.GlobalTR.RCS, Resources.GlobalTR.GeneralOscillograms, "12",
        "Modbus Master", "Histogram", "V-dip", "Event Log", "Trend", "Avg", "MinMax", "20", "21", "22", "23", "H2M", Resources.GlobalTR.LocalBus     
        };
        [NonPersistent]
        public int curRec
        {
            get { return _curRec; }
            set { _curRec = value; }
        }
        /// <summary>
        /// Archive capacity from the status block; set to 0xffff when the status block is missing
        /// or short.
        /// </summary>
        private uint _maxRec;
        [NonPersistent]
        public uint maxRec
        {
            get { return _maxRec; }
            set { _maxRec = value; }
        }
        /// <summary>
        /// Byte 0 of the status block; set to 0xff when the status block cannot be read.
        /// </summary>
        private byte _archiveType;
        [NonPersistent]
        public byte archiveType
        {
            get { return _archiveType; }
            set { _archiveType = value; }
        }
        #endregion

        #region GETS_AND_SETS
        /// <summary>
        /// Subclasses override this to give their record length in bytes; the base version throws,
        /// so call it only on a subclass instance.
        /// </summary>
        public virtual ushort getArcLen()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gives a record length for an archive type without any message. Type 0 takes its
        /// configurable length from arcConfig, types 1 and 2 share the SmpArchiveSMProfileRec
        /// length, and any type not listed gives 0.
        /// </summary>
        public static ushort getArcLength(byte arcType, SmpArcConfig arcConfig)
        {
            // Only the type 0 path reads arcConfig, so a null config returns 0 only for that type.
            if (arcConfig == null && arcType == 0)
            {
                return 0;
            }
            switch (arcType)
            {
                case 0:
                    return arcConfig.getArchiveLength();
                case 1:
                    return (new SmpArchiveSMProfileRec()).getArcLen();
                case 2:
                    return (new SmpArchiveSMProfileRec()).getArcLen();
                case 3:
                    return (new SmpArchiveLog()).getArcLen();
                case 4:
                    return (new SmpArchivePQMain()).getArcLen();
                case 5:
                    return (new SmpArchivePqEvent()).getArcLen();
                case 6:
                    return (new SmpArchiveJaltaro()).getArcLen();
                case 7:
                    return (new SmpArchivePmax()).getArcLen();
                case 8:
                    return (new SmpArchivePqOscilogram()).getArcLen();
                case 9:
                    return (new SmpArchivePqEventTrendArchive()).getArcLen();
                case 10:
                    return new SmpArchiveHDO().getArcLen();
                case 50:
                    return new SmpArchiveDebug().getArcLen();
                default:
                    return 0;
            }
        }
        #endregion

        public SmpArchiveBase()
            : base()
        {
        }

        public SmpArchiveBase(Session session) : base(session) { }

        public SmpArchiveBase(Session session, DevExpress.Xpo.Metadata.XPClassInfo cInfo):base(session, cInfo) {}
        #region QuadetorStructure Members
        /// <summary>
        /// Builds a header-only instance; the factory uses it to read the archive type from the
        /// first answer.
        /// </summary>
        public SmpArchiveBase(ByteArray ba)
            : base()
        {

            this.fromBaseStatusArray(ba);
        }
        public SmpArchiveBase(ByteArray ba, Session session)
            : base(session)
        {
            this.fromBaseStatusArray(ba);
        }

        public override ByteArray toByteArray() { throw new System.NotImplementedException("The method or operation is not implemented."); }

        #endregion

        #region XPO PERSISTENCE
        #endregion

        #region PUBLIC GETS

        public bool isCycling
        {
            get { return curRec < 0; }
        }
        public bool isEmpty
        {
            // trueFirstRec1 is always 0, so a non-cycling archive is empty only when curRec is 0;
            // with curRec 5 the records are 0..5.
            get { return !isCycling && trueFirstRec1 == trueLastRec1; }
        }
        public uint trueFirstRec1
        {
            get { return 0; }
        }
        public uint trueLastRec1
        {
            // For a wrapped archive with curRec -3 and maxRec 100, this gives 97, the end of the
            // first range.
            get => (uint)(curRec >= 0 ? curRec : maxRec + curRec);
        }
        public uint trueFirstRec2
        {
            // With the same curRec -3 and maxRec 100, the second range starts at 98 and
            // trueLastRec2 ends it at 100. When not cycling, both ends of the second range equal
            // curRec.
            get { return (uint)(curRec >= 0 ? curRec : maxRec + curRec + 1); }
        }
        public uint trueLastRec2
        {
            get
            {
                if (curRec < 0)
                    return maxRec;
                else
                    return (uint)curRec;
            }
        }
        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// Returns null for a null or empty list, a first answer shorter than 20 bytes, or an
        /// unknown archive type. Otherwise it returns a list that may be partial. The archive type
        /// is read once from the first answer and applied to every answer.
        /// </summary>
        public static List<SmpArchiveBase> ArchiveListFactory(List<MessageQuadetorLong> answers, QUADETOR.Lib.DownloadRequest DR)
        {
            if (answers == null) return null;
            if (answers.Count == 0) return null;
            if (answers[0].bytes.Length < 20)
            {
                return null;
            }
            // fromBaseStatusArray needs at least 15 bytes here, or the type falls back to 0xff and
            // hits the default case.
            int archtype = new SmpArchiveBase(answers[0].read_ByteArray(4, 19)).archiveType;
            List<SmpArchiveBase> archList = new List<SmpArchiveBase>();
            // Worked example for the lines below: messageLength + 4 - 19 is the record area length
            // after the status block.
            ushort ARCLEN = 0;
            
            switch (archtype)
            {
                case 0:
                    ARCLEN = DR.arcConfig.getArchiveLength();
                    break;
                case 1:
                    ARCLEN = (new SmpArchiveSMProfileRec()).getArcLen();
                    break;
                case 2:
                    ARCLEN = (new SmpArchiveSMProfileRec()).getArcLen();
                    break;
                case 3:
                    ARCLEN = (new SmpArchiveLog()).getArcLen();
                    break;
                case 4:
                    ARCLEN = (new SmpArchivePQMain()).getArcLen();
                    // Types 4, 5 and 9 choose the length that divides the record area evenly. A
                    // 730-byte area gives 73; an area both lengths divide, such as 3285, also ends
                    // at 73 because that check runs last.
                    if ((answers[0].messageLength + 4 - 19) % 45 == 0) ARCLEN = 45;
                    if ((answers[0].messageLength + 4 - 19) % 73 == 0) ARCLEN = 73;
                    break;
                case 5:
                    // A 290-byte area divides by 29 into 10 records; any other length falls back
                    // to the class length.
                    if ((answers[0].messageLength + 4 - 19) % 29 == 0) ARCLEN = 29;
                    else ARCLEN = (new SmpArchivePqEvent()).getArcLen();
                    break;
                case 6:
                    ARCLEN = (new SmpArchiveJaltaro()).getArcLen();
                    break;
                case 7:
                    ARCLEN = (new SmpArchivePmax()).getArcLen();
                    break;
                case 8:
                    ARCLEN = (new SmpArchivePqOscilogram()).getArcLen();
                    break;
                case 9:
                    ARCLEN = (new SmpArchivePqEventTrendArchive()).getArcLen();
                    // A 2440-byte area gives two 1220-byte records.
                    if ((answers[0].messageLength + 4 - 19) % 1220 == 0) ARCLEN = 1220;
                    break;
                case 10:
                    ARCLEN = (new SmpArchiveHDO()).getArcLen();
                    break;
                case 11:
                    // For type 11, the record length depends on the request's pqs setting and the
                    // device identification.
                    ARCLEN = (new SmpArchiveVLNY()).getArcLen(DR.pqs, DR.devM.ident.Identifycation);
                    break;
                case 12:
                    ARCLEN = (new SMPArchiveModbusMaster()).getArcLen();
                    break;
                case 50:
                    ARCLEN = (new SmpArchiveDebug()).getArcLen();
                    break;

                default:
                    // For an unknown type, the error is logged and null returned before any answer
                    // is decoded.
                    log.Fatal("Wrong argument: unknown archive type.");
                    return null;
            }
            foreach (MessageQuadetorLong message in answers)
            {
                try
                {
                    // Short answers are skipped, and no count is kept for them.
                    if (message.bytes.Length < 20)
                    {
                        continue;
                    }
                    ByteArray statBytes = message.read_ByteArray(4, 19);
                    // Sets counter to 19 so that the following single-argument read_ByteArray
                    // calls, each taking ARCLEN bytes, start after the status block.
                    message.counter = 19;
                    // Integer division drops any trailing bytes. With messageLength 745 and ARCLEN
                    // 73, the area is 730 bytes and 10 records are read.
                    for (int i = 0; i < ((message.messageLength + 4 - 19) / ARCLEN); i++)
                    {
                        try
                        {
                            switch (archtype)
                            {
                                case 0:
                                    // Type 0 records also need the archive config. Types 1 and 2
                                    // share one class and differ only by the boolean flag.
                                    archList.Add(new SmpArchiveMain(statBytes, message.read_ByteArray(ARCLEN), DR.arcConfig));
                                    break;
                                case 1:
                                    archList.Add(new SmpArchiveSMProfileRec(statBytes, message.read_ByteArray(ARCLEN), true));
                                    break;
                                case 2:
                                    archList.Add(new SmpArchiveSMProfileRec(statBytes, message.read_ByteArray(ARCLEN), false));
                                    break;
                                case 3:
                                    archList.Add(new SmpArchiveLog(statBytes, message.read_ByteArray(ARCLEN)));
                                    break;
                                case 4:
                                    archList.Add(new SmpArchivePQMain(statBytes, message.read_ByteArray(ARCLEN)));
                                    break;
                                case 5:
                                    archList.Add(new SmpArchivePqEvent(statBytes, message.read_ByteArray(ARCLEN)));
                                    break;
                                case 6:
                                    archList.Add(new SmpArchiveJaltaro(statBytes, message.read_ByteArray(ARCLEN)));
                                    break;
                                case 7:
                                    archList.Add(new SmpArchivePmax(statBytes, message.read_ByteArray(ARCLEN)));
                                    break;
                                case 8:
                                    archList.Add(new SmpArchivePqOscilogram(statBytes, message.read_ByteArray(ARCLEN)));
                                    break;
                                case 9:
                                    archList.Add(new SmpArchivePqEventTrendArchive(statBytes, message.read_ByteArray(ARCLEN)));
                                    break;
                                case 10:
                                    archList.Add(new SmpArchiveHDO(statBytes, message.read_ByteArray(ARCLEN)));
                                    break;
                                case 11:
                                    archList.Add(new SmpArchiveVLNY(statBytes, message.read_ByteArray(ARCLEN), DR.pqs, DR.devM.ident.Identifycation));
                                    break;
                                case 12:
                                    archList.Add(new SMPArchiveModbusMaster(statBytes, message.read_ByteArray(ARCLEN), DR.mm));
                                    break;
                                case 50:
                                    archList.Add(new SmpArchiveDebug(statBytes, message.read_ByteArray(ARCLEN)));
                                    break;
                            }
                        }
                        catch (InvalidStructureException e)
                        {
                            // The EMPTY message marks an erased region. It is counted in
                            // EmptyRecords, and decoding continues.
                            if (e.Message != "EMPTY")
                            {
                                // The logged record number is archiveStartAddress plus i. Because
                                // i restarts at 0 in each answer, the number is relative to the
                                // answer.
                                log.Error("invalid archive structure   Rec:[" + (DR.archiveStartAddress + i).ToString() + "]");
                                log.Debug(e);
                                // When bad records are not accepted, BadRecords is reset to 0 and
                                // the records decoded so far are returned. Later slices and
                                // answers are then dropped.
                                if (!DR.AcceptBadRecords)
                                {
                                    DR.BadRecords = 0;
                                    return archList;
                                }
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
                    // Any other exception ends only the current answer and is logged at debug
                    // level. Records already added are kept, and the loop moves to the next
                    // answer.
                    log.Debug(e.Message);
                }
            }

            return archList;
        }
        /// <summary>
        /// The record length comes from the archive config when T is SmpArchiveMain; for any other
        /// T it comes from a fresh instance of T.
        /// </summary>
        public static List<SmpArchiveBase> getRangeBase<T>(List<MessageQuadetorLong> answers, QUADETOR.Lib.DownloadRequest DR)
        {
            List<SmpArchiveBase> archList = new List<SmpArchiveBase>();
            Type t = typeof(T);
            ushort ARCLEN = 0;
            if (t == typeof(SmpArchiveMain))
            {
                ARCLEN = DR.arcConfig.getArchiveLength();
            }
            else
            {
                Type[] cstrType = new Type[0];
                // An empty type array finds the public parameterless constructor; if T has none,
                // the null result throws before any answer is read.
                ARCLEN = (t.GetConstructor(cstrType).Invoke(null) as SmpArchiveBase).getArcLen();

            }
            foreach (MessageQuadetorLong message in answers)
            {
                try
                {
                    if (message.bytes.Length < 20)
                    {
                        continue;
                    }
                    ByteArray statBytes = message.read_ByteArray(4, 19);
                    message.counter = 19;
                    for (int i = 0; i < (message.messageLength + 4 - 19) / ARCLEN; i++)
                    {
                    }
                }
                catch (Exception e)
                {
                    log.Debug(e.Message);
                }
            }

            return archList;
        }

        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// Needs at least 15 bytes. The value at offset 11 is a big-endian u32 cast to int, so
        /// 0xFFFFFFFD becomes -3 and marks the archive as cycling.
        /// </summary>
        public void fromBaseStatusArray(ByteArray ba)
        {
            // A null or short array yields the sentinel values below. curRec -1 makes isCycling
            // true, and only a short, non-null array is logged.
            if (ba == null || ba.bytes.Length < 15)
            {
                if (ba != null)
                    log.Debug("Incorrect byte array was supplied to fromBaseStatusArray() function.");
                archiveType = 0xff;
                maxRec = 0xffff;
                curRec = -1;
                return;
            }
            archiveType = ba.read_u8(0);
            maxRec = ba.read_u32_BE(7);
            curRec = (int)ba.read_u32_BE(11);
        }

        public override void fromByteArray(ByteArray structure) { throw new Exception("The method or operation is not implemented."); }

        /// <summary>
        /// Returns quietly only when the first byte is 0 and the CRC check passes; in every other
        /// case it throws.
        /// </summary>
        public static void checkZeroAndCRC(ByteArray structure)
        {
            if (structure.read_u8(0) != 0 || !structure.checkCrc())
            {
                // if empty archive bytes
                bool allval = true;
                byte startVal = structure.bytes[0];
                // Checks whether every byte equals the first one, which separates an erased region
                // from corrupt data.
                foreach (byte val in structure.bytes)
                {
                    if (val != startVal)
                    {
                        allval = false;
                        break;
                    }
                }
                if (allval)
                {
                    // A uniform block of any value other than 0x00 or 0xFF is logged as an error
                    // and reported as bad, not empty.
                    if (startVal != 0xFF && startVal != 0x00)
                    {
                        log.Error("Invalid archive bytes");
                    }
                    log.Debug(structure.bytes.Length.ToString() + " x " + String.Format("{0:X2}", startVal));
                    if (startVal == 0xff || startVal == 0x00) 
                        throw new InvalidStructureException("EMPTY");
                    else
                        throw new InvalidStructureException("SM Profile", structure);
                }
                else
                {
                    log.Error("Invalid archive bytes");
                    // The hex dump is built only when debug logging is on.
                    if (log.IsDebugEnabled) log.Debug(structure.toHexString());
                    throw new InvalidStructureException("SM Profile", structure);
                }
            }
        }
        #endregion
    }
}
