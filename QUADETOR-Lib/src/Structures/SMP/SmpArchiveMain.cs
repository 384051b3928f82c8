/*
 * Parses one main archive record of the meter from a fixed-length byte block, writes it back, and
 * splits a batch of device answers into such records. getRangeBase cuts each answer into records
 * of the configured length and builds a SmpArchiveMain for each one, counting empty and bad
 * records on the download request. The constructors call fromByteArray, which picks one of three
 * layouts from the config (isSMC, isSMC2 or the default) and fills the measurement groups in a
 * fixed order. Each sub-structure reads from the shared data.counter and moves it past its own
 * bytes, and toByteArray writes the default layout back in the same order. ChangeArcConfig re-maps
 * the raw harmonic block when the harmonic or feeder settings change; SmpArchiveMainf and
 * SmpArchiveMainHarm handle the frequency/temperature part and the harmonic part of the record.
 */
using System;
using System.Collections.Generic;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Types;
using log4net;
using DevExpress.Xpo;

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// One archive record; arcConfig must stay set, because toByteArray, getArcLen and
    /// ChangeArcConfig take their sizes and flags from it.
    /// </summary>
    [NonPersistent]
    public class SmpArchiveMain : SmpArchiveBase
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(SmpArchiveMain));

        /// <summary>
        /// A record that fails to parse is skipped, so the list can be shorter than the records
        /// received. An exception with message "EMPTY" raises EmptyRecords and widens the logged
        /// empty range, and any other structure error raises BadRecords. Any other exception ends
        /// the whole scan, and the records built so far are returned.
        /// </summary>
        public static List<SmpArchiveBase> getRangeBase(List<MessageQuadetorLong> answers, DownloadRequest DR)
        {
            List<SmpArchiveBase> retVal = new List<SmpArchiveBase>();
            bool emptyRegion = false;
            // Starts high and only moves down, so after the loop it holds the lowest empty record
            // number found; it is logged only when at least one empty record was seen.
            UInt64 rangeStart = 1000000000000;
            UInt64 rangeEnd = 0;

            try
            {
                // Every record in every answer has this same length, taken from the config.
                UInt16 singleArchiveLength = DR.arcConfig.getArchiveLength();

                for (int i = 0; i < answers.Count; i++)
                {
                    MessageQuadetorLong answer = answers[i];
                    // Answers shorter than 20 bytes are skipped and yield no records.
                    if (answer.bytes.Length >= 20)
                    {
                        // This status block is passed to every record of this answer; the records
                        // themselves start at byte 19.
                        ByteArray basedata = answer.read_ByteArray(4, 19);
                        answer.counter = 19;

                        // Records per answer, e.g. messageLength 215 and record length 50 give
                        // (215 + 4 - 19) / 50 = 4; leftover bytes that do not fill a whole record
                        // are ignored.
                        int arcNumber = (answer.messageLength + 4 - 19) / singleArchiveLength;
                        for (int j = 0; j < arcNumber; j++)
                        {
                            try
                            {
                                // read_ByteArray advances answer.counter, so successive j values
                                // take consecutive records.
                                retVal.Add(new SmpArchiveMain(basedata, answer.read_ByteArray(singleArchiveLength), DR.arcConfig));
                            }
                            catch (InvalidStructureException ex)
                            {
                                // The exception message alone decides whether the record counts as
                                // empty or as malformed.
                                if (ex.Message != "EMPTY")
                                {
                                    log.Error("Invalid archive structure nr.: " + (DR.archiveStartAddress + i * ((answer.messageLength + 4 - 19) / singleArchiveLength) + j).ToString());
                                    DR.BadRecords++;
                                }
                                else
                                {
                                    // emptyRegion only controls the single summary log line after
                                    // the loop.
                                    emptyRegion = true;
                                    DR.EmptyRecords++;

                                    // Absolute record number, e.g. start address 100, i = 1, 4
                                    // records per answer and j = 2 give 100 + 4 + 2 = 106.
                                    UInt64 currentRecord = DR.archiveStartAddress + (uint)(i * arcNumber + j);
                                    if (currentRecord > rangeEnd)
                                    {
                                        rangeEnd = currentRecord;
                                    }
                                    if (currentRecord < rangeStart)
                                    {
                                        rangeStart = currentRecord;
                                    }

                                    continue;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the per-record catch are only logged at debug level, and the
                // partial list is still returned.
                log.Debug(ex.Message);
            }
            if (emptyRegion)
            {
                log.Info("Empty region.  Rec:[" + rangeStart + " - " + rangeEnd + "]");
            }

            return retVal;
        }

        /// <summary>
        /// The block must be exactly the configured archive length, or InvalidStructureException is
        /// thrown before anything is read. Byte 0 is skipped in every layout. Because each
        /// sub-structure constructor leaves data.counter after its own bytes, the order of the
        /// reads below is the record layout and must match toByteArray.
        /// </summary>
        private void fromByteArray(ByteArray data, SmpArcConfig ac)
        {
            if (data.bytes.Length != ac.getArchiveLength())
                throw new InvalidStructureException("Incorect data lenght in " + ToString());

            // Runs before any field is set, so if it throws, nothing has been filled.
            checkZeroAndCRC(data);

            // Short layout: a time stamp and four 16-bit readings. They are placed in the general
            // structure (max_F in f.max_temp, max_D in I[0].max_D1, min_F in U.max_uLL1, min_D in
            // U.min_uLL1), and the unused slots get 65535. The other groups become empty arrays or
            // default objects, so loops over them run zero times.
            if (ac.isSMC)
            {
                data.counter = 1;
                // Time is stored as big-endian milliseconds and converted by QUADETORTime.
                this.Time = QUADETORTime.milisecondsToTime(data.read_u64_BE());
                ushort max_F = data.read_u16_BE();
                ushort max_D = data.read_u16_BE();
                ushort min_D = data.read_u16_BE();
                ushort min_F = data.read_u16_BE();
                f = new SmpArchiveMainf();
                f.avg_temp = 65535;
                f.max_temp = max_F;
                f.min_temp = 65535;
                I = new SmpArchiveMainData[1];
                I[0] = new SmpArchiveMainData();
                I[0].avg_D1 = 65535;
                I[0].max_D1 = max_D;
                I[0].min_D1 = 65535;
                U = new SmpArchiveMainU();
                U.avg_uLL1 = 65535;
                U.max_uLL1 = min_F;
                U.min_uLL1 = min_D;
                THDu = new SmpArchiveMainData();
                THDi = new SmpArchiveMainData[0];
                P = new SmpArchiveMainP[0];
                Pfh = new SmpArchiveMainP[0];
                Q = new SmpArchiveMainP[0];
                Qfh = new SmpArchiveMainP[0];
                S = new SmpArchiveMainPowerSD[0];
                D = new SmpArchiveMainPowerSD[0];

                Harm = new SmpArchiveMainHarm();
                Flicker = new SmpArchiveMainFlicker();
                UnbalanceU = new SmpArchiveMainUnbalance();
                UnbalanceI = new SmpArchiveMainUnbalance[0];
                UnbalanceUfi = new SmpArchiveMainUnbalance();
                UnbalanceIfi = new SmpArchiveMainUnbalance[0];
                this.arcConfig = ac;
                return;
            }

            // Only the default layout replaces this with the configured number of active feeders;
            // the isSMC2 layout always uses one feeder.
            int activeFeeders = 1;
            // isSMC2 layout: the time stamp follows byte 0 directly, without status fields. Then
            // come the same groups as the default layout, up to f, followed by the unbalance
            // groups. Harmonics and flicker are not part of this layout and are left as empty
            // objects.
            if (ac.isSMC2)
            {
                data.counter = 1;
                this.Time = QUADETORTime.milisecondsToTime(data.read_u64_BE());
                U = new SmpArchiveMainU(data, ac);
                this.I = new SmpArchiveMainData[activeFeeders];
                for (int i = 0; i < activeFeeders; i++)
                    I[i] = new SmpArchiveMainData(data, (byte)ac.iL);
                THDu = new SmpArchiveMainData(data, ac.uTHD);
                this.THDi = new SmpArchiveMainData[activeFeeders];
                for (int i = 0; i < activeFeeders; i++)
                    THDi[i] = new SmpArchiveMainData(data, ac.iTHD);
                P = new SmpArchiveMainP[activeFeeders];
                for (int i = 0; i < activeFeeders; i++)
                    P[i] = new SmpArchiveMainP(data, ac.pwr);
                Pfh = new SmpArchiveMainP[activeFeeders];
                for (int i = 0; i < activeFeeders; i++)
                    Pfh[i] = new SmpArchiveMainP(data, ac.pwrfh);
                Q = new SmpArchiveMainP[activeFeeders];
                for (int i = 0; i < activeFeeders; i++)
                    Q[i] = new SmpArchiveMainP(data, ac.var);
                Qfh = new SmpArchiveMainP[activeFeeders];
                for (int i = 0; i < activeFeeders; i++)
                    Qfh[i] = new SmpArchiveMainP(data, ac.varfh);
                S = new SmpArchiveMainPowerSD[activeFeeders];
                for (int i = 0; i < activeFeeders; i++)
                    S[i] = new SmpArchiveMainPowerSD(data, ac.VA);
                D = new SmpArchiveMainPowerSD[activeFeeders];
                for (int i = 0; i < activeFeeders; i++)
                    D[i] = new SmpArchiveMainPowerSD(data, ac.D);
                f = new SmpArchiveMainf(data, ac);
                UnbalanceU = new SmpArchiveMainUnbalance(data, ac.unbalance);
                UnbalanceI = new SmpArchiveMainUnbalance[activeFeeders];
                for (int i = 0; i < activeFeeders; i++)
                    UnbalanceI[i] = new SmpArchiveMainUnbalance(data, ac.unbalance);
                UnbalanceUfi = new SmpArchiveMainUnbalance(data, ac.unbalance);
                UnbalanceIfi = new SmpArchiveMainUnbalance[activeFeeders];
                for (int i = 0; i < activeFeeders; i++)
                    UnbalanceIfi[i] = new SmpArchiveMainUnbalance(data, ac.unbalance);

                Harm = new SmpArchiveMainHarm();
                Flicker = new SmpArchiveMainFlicker();
                this.arcConfig = ac;

                return;
            }

            // Default layout: status properties first, then the measurements.
            data.counter = 1;
            ReadProperties(data, ac);
            activeFeeders = ac.NumberOfActiveFeeders;
            // 1 + 8 (time) + 1 + 1 + 2 + 2 = 15, which is where ReadProperties stopped; setting it
            // again pins the start of the measurements.
            data.counter = 15;
            this.U = new SmpArchiveMainU(data, ac);
            this.I = new SmpArchiveMainData[activeFeeders];
            for (int i = 0; i < activeFeeders; i++)
                I[i] = new SmpArchiveMainData(data, (byte)ac.iL);
            this.THDu = new SmpArchiveMainData(data, ac.uTHD);
            this.THDi = new SmpArchiveMainData[activeFeeders];
            for (int i = 0; i < activeFeeders; i++)
                THDi[i] = new SmpArchiveMainData(data, ac.iTHD);
            this.P = new SmpArchiveMainP[activeFeeders];
            for (int i = 0; i < activeFeeders; i++)
                P[i] = new SmpArchiveMainP(data, ac.pwr);

            this.Pfh = new SmpArchiveMainP[activeFeeders];
            for (int i = 0; i < activeFeeders; i++)
                Pfh[i] = new SmpArchiveMainP(data, ac.pwrfh);
            this.Q = new SmpArchiveMainP[activeFeeders];
            for (int i = 0; i < activeFeeders; i++)
                Q[i] = new SmpArchiveMainP(data, ac.var);

            this.Qfh = new SmpArchiveMainP[activeFeeders];
            for (int i = 0; i < activeFeeders; i++)
                Qfh[i] = new SmpArchiveMainP(data, ac.varfh);

            this.S = new SmpArchiveMainPowerSD[activeFeeders];
            for (int i = 0; i < activeFeeders; i++)
                S[i] = new SmpArchiveMainPowerSD(data, ac.VA);
            this.D = new SmpArchiveMainPowerSD[activeFeeders];
            for (int i = 0; i < activeFeeders; i++)
                D[i] = new SmpArchiveMainPowerSD(data, ac.D);
            this.f = new SmpArchiveMainf(data, ac);
            // Harm and Flicker seek to absolute offsets computed from the config lengths, so their
            // position does not depend on how far f moved the counter. The unbalance groups then
            // continue from where Flicker stopped.
            Harm = new SmpArchiveMainHarm(data, ac);
            Flicker = new SmpArchiveMainFlicker(data, ac);
            UnbalanceU = new SmpArchiveMainUnbalance(data, ac.unbalance);
            UnbalanceI = new SmpArchiveMainUnbalance[activeFeeders];
            for (int i = 0; i < activeFeeders; i++)
                UnbalanceI[i] = new SmpArchiveMainUnbalance(data, ac.unbalance);
            UnbalanceUfi = new SmpArchiveMainUnbalance(data, ac.unbalance);
            UnbalanceIfi = new SmpArchiveMainUnbalance[activeFeeders];
            for (int i = 0; i < activeFeeders; i++)
                UnbalanceIfi[i] = new SmpArchiveMainUnbalance(data, ac.unbalance);
            // function1, uDC and iDC are filled only in the default layout.
            function1 = new SmpArchiveMainFunction1(data, ac.Function1);

            uDC = new SmpArchiveMainDC(data, ac.uS);
            iDC = new SmpArchiveMainDC(data, ac.iS);
        }

        /// <summary>
        /// Leaves every group null; they must be set before toByteArray or getArcLen is used.
        /// </summary>
        public SmpArchiveMain() { }

        /// <summary>
        /// The status bytes go to the base class, then the record block is parsed. Any
        /// InvalidStructureException from the parse reaches the caller, which is how getRangeBase
        /// tells empty and bad records apart.
        /// </summary>
        public SmpArchiveMain(ByteArray baseStatus, ByteArray data, SmpArcConfig ac, Session session) : base(baseStatus, session)
        {
            fromByteArray(data, ac);
        }

        public SmpArchiveMain(ByteArray baseData, ByteArray data, SmpArcConfig ac)
            : base(baseData)
        {
            fromByteArray(data, ac);
        }

        /// <summary>
        /// Always writes the default layout, whatever the isSMC or isSMC2 flags say, into a buffer
        /// of the configured archive length. The write order mirrors the default branch of
        /// fromByteArray, so a record parsed from that layout is written back in the same layout.
        /// genCrc runs last, after every field is in place.
        /// </summary>
        public override ByteArray toByteArray()
        {
            ByteArray retVal = new ByteArray(arcConfig.getArchiveLength());
            retVal.counter = 0;
            retVal.append_u8(0); // status lenght
            PropertiesToByteArray(ref retVal);
            // Same offset 15 at which ReadProperties stops when parsing.
            retVal.counter = 15; // pocetak mjerenja
            U.toByteArray(ref retVal, arcConfig);
            foreach (var peakaryi in I)
                peakaryi.toByteArray(ref retVal, (byte)arcConfig.iL);
            THDu.toByteArray(ref retVal, arcConfig.uTHD);
            foreach (var peakaryi in THDi)
                peakaryi.toByteArray(ref retVal, arcConfig.iTHD);
            foreach (var peakaryi in P)
                peakaryi.toByteArray(ref retVal, arcConfig.pwr);
            foreach (var peakaryi in Pfh)
                peakaryi.toByteArray(ref retVal, arcConfig.pwrfh);
            foreach (var peakaryi in Q)
                peakaryi.toByteArray(ref retVal, arcConfig.var);
            foreach (var peakaryi in Qfh)
                peakaryi.toByteArray(ref retVal, arcConfig.varfh);
            foreach (var peakaryi in S)
                peakaryi.toByteArray(ref retVal, arcConfig.VA);
            foreach (var peakaryi in D)
                peakaryi.toByteArray(ref retVal, arcConfig.D);
            f.toByteArray(ref retVal, arcConfig);
            // Harm and Flicker reposition the counter themselves from the config lengths.
            Harm.toByteArray(ref retVal, arcConfig);
            Flicker.toByteArray(ref retVal, arcConfig);
            UnbalanceU.toByteArray(ref retVal, arcConfig.unbalance);
            foreach (var peakaryi in UnbalanceI)
                peakaryi.toByteArray(ref retVal, arcConfig.unbalance);
            UnbalanceUfi.toByteArray(ref retVal, arcConfig.unbalance);
            foreach (var peakaryi in UnbalanceIfi)
                peakaryi.toByteArray(ref retVal, arcConfig.unbalance);
            function1.toByteArray(retVal);
            uDC.toByteArray(ref retVal, arcConfig.uS);
            iDC.toByteArray(ref retVal, arcConfig.iS);
            retVal.genCrc();
            return retVal;
        }

        #region Properties field

        /// <summary>
        /// Read and written only by the default layout.
        /// </summary>
        private SmpArchiveMainFunction1 function1;

        [NonPersistent]
        public SmpArchiveMainU U
        {
            get { return _U; }
            set { _U = value; }
        }

        /// <summary>
        /// DC values sized by ac.uS and ac.iS; only the default layout fills them.
        /// </summary>
        private SmpArchiveMainDC uDC, iDC;

        /// <summary>
        /// One entry per active feeder: the configured count in the default layout, one in isSMC2,
        /// and one in isSMC. P, Pfh, Q, Qfh, S, D, THDi, UnbalanceI and UnbalanceIfi follow the
        /// same sizing, except that isSMC leaves them empty.
        /// </summary>
        [NonPersistent]
        public SmpArchiveMainData[] I;
        private SmpArchiveMainU _U;

        [NonPersistent]
        public SmpArchiveMainP[] P;
        [NonPersistent]
        public SmpArchiveMainP[] Pfh;
        [NonPersistent]
        public SmpArchiveMainP[] Q;
        [NonPersistent]
        public SmpArchiveMainP[] Qfh;
        [NonPersistent]
        public SmpArchiveMainPowerSD[] S;
        [NonPersistent]
        public SmpArchiveMainPowerSD[] D;

        private SmpArchiveMainf _f;

        [NonPersistent]
        public SmpArchiveMainf f
        {
            get { return _f; }
            set { _f = value; }
        }

        [NonPersistent]
        public SmpArchiveMainData THDu;
        [NonPersistent]
        public SmpArchiveMainData[] THDi;

        private SmpArchiveMainHarm _Harm;

        [NonPersistent]
        public SmpArchiveMainHarm Harm
        {
            get { return _Harm; }
            set { _Harm = value; }
        }

        [NonPersistent]
        public SmpArchiveMainFlicker Flicker;

        [NonPersistent]
        public SmpArchiveMainUnbalance UnbalanceU;
        [NonPersistent]
        public SmpArchiveMainUnbalance[] UnbalanceI;
        [NonPersistent]
        public SmpArchiveMainUnbalance UnbalanceUfi;
        [NonPersistent]
        public SmpArchiveMainUnbalance[] UnbalanceIfi;

        #endregion

        #region Properties

        /// <summary>
        /// Set by every parse path and replaced by ChangeArcConfig.
        /// </summary>
        private SmpArcConfig _arcConfig;

        [NonPersistent]
        public SmpArcConfig arcConfig
        {
            get { return _arcConfig; }
            set { _arcConfig = value; }
        }

        private DateTime _Time;

        [NonPersistent]
        public DateTime Time
        {
            get { return _Time; }
            set { _Time = value; }
        }

        /// <summary>
        /// The status fields are read by ReadProperties and written by PropertiesToByteArray; the
        /// isSMC and isSMC2 layouts never set them.
        /// </summary>
        private byte _OverflowStatus;

        public byte OverflowStatus
        {
            get { return _OverflowStatus; }
            set { _OverflowStatus = value; }
        }

        private byte _UnderflowStatus;

        public byte UnderflowStatus
        {
            get { return _UnderflowStatus; }
            set { _UnderflowStatus = value; }
        }

        private ushort _flags;

        public ushort flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        private ushort _IO;

        public ushort IO
        {
            get { return _IO; }
            set { _IO = value; }
        }
        #endregion

        /// <summary>
        /// Comes from arcConfig, so it reflects whichever config was last set by parsing or by
        /// ChangeArcConfig.
        /// </summary>
        public override ushort getArcLen()
        {
            return this.arcConfig.getArchiveLength();
        }

        /// <summary>
        /// Reads 14 bytes from the current data.counter, so the caller must position it first. The
        /// order is: the 8-byte big-endian millisecond time, the two status bytes, then flags and
        /// IO. It also stores the config.
        /// </summary>
        public void ReadProperties(ByteArray data, SmpArcConfig ac)
        {
            Time = QUADETORTime.milisecondsToTime(data.read_u64_BE());
            OverflowStatus = data.read_u8();
            UnderflowStatus = data.read_u8();
            flags = data.read_u16_BE();
            IO = data.read_u16_BE();
            this.arcConfig = ac;
        }

        /// <summary>
        /// Inverse of ReadProperties: it appends the same 14 bytes in the same order.
        /// </summary>
        public void PropertiesToByteArray(ref ByteArray data)
        {
            data.append_u64_BE(QUADETORTime.timeToMiliseconds(Time));
            data.append_u8(OverflowStatus);
            data.append_u8(UnderflowStatus);
            data.append_u16_BE(flags);
            data.append_u16_BE(IO);
        }

        /// <summary>
        /// Swaps in a new config. When harm, harm_degree, interharm or the feeder count differ, it
        /// first rebuilds Harm.HarmBA into the layout the new config describes. A value present in
        /// both layouts is copied, a value only the new layout has gets a fill value, and a value
        /// only the old layout has is dropped.
        /// </summary>
        public void ChangeArcConfig(SmpArcConfig newArcConfig)
        {
            if (newArcConfig.harm == arcConfig.harm &&
                newArcConfig.harm_degree == arcConfig.harm_degree &&
                newArcConfig.interharm == arcConfig.interharm &&
                newArcConfig.NumberOfActiveFeeders == arcConfig.NumberOfActiveFeeders)
            {
                arcConfig = newArcConfig;
                return;
            }

            // A missing harmonic block is treated as empty, so every value of the new layout gets
            // the fill value.
            if (Harm == null)
                Harm = new SmpArchiveMainHarm();
            if (Harm.HarmBA == null)
                Harm.HarmBA = new byte[0];

            ByteArray harmBA = new ByteArray(Harm.HarmBA);
            // A read is allowed only while the counter is below length - 1, so at least two bytes
            // must remain. For an empty block this limit is -1, and nothing is read.
            int lengthOfHarmBA = harmBA.bytes.Length - 1;
            ByteArray newHarmBA = new ByteArray(newArcConfig.getHarmLength());

            // harm_degree packs the highest degree in the low 6 bits, plus flags 0x80 and 0x40.
            // With 0x80 set, every degree from 0 to max is included; without it, only the even
            // degrees. 0x40 enables the third pass below. E.g. 0x05 gives max 5 and the degrees 0,
            // 2 and 4.
            ushort oldMaxDegree = (ushort)(arcConfig.harm_degree & 0x3f);
            bool oldOnlyOdd = (arcConfig.harm_degree & 0x80) != 0;
            bool oldScalar = (arcConfig.harm_degree & 0x40) != 0;

            ushort newMaxDegree = (ushort)(newArcConfig.harm_degree & 0x3f);
            bool newOnlyOdd = (newArcConfig.harm_degree & 0x80) != 0;
            bool newScalar = (newArcConfig.harm_degree & 0x40) != 0;

            // The loops walk the union of the old and new layouts, so every slot of either layout
            // is visited exactly once.
            ushort maxDegree = Math.Max(oldMaxDegree, newMaxDegree);

            ushort oldValue;
            ushort oldNumberOfActiveFeeders = arcConfig.NumberOfActiveFeeders;
            ushort newNumberOfActiveFeeders = newArcConfig.NumberOfActiveFeeders;
            ushort maxFeeders = Math.Max(oldNumberOfActiveFeeders, newNumberOfActiveFeeders);

            // The counter is not reset between the three passes, so old values are consumed in the
            // order harm, interharm, scalar, as they are stored.
            harmBA.counter = 0;

            // First pass, selected by harm: feeder 0 covers channel bits 0 to 7, and the other
            // feeders only bits 4 to 7. E.g. going from 0x05 to 0x07 adds degree 6; the old layout
            // has no value there, so 65535 is appended for it.
            for (int i = 0; i < maxFeeders; i++)
                for (int j = i == 0 ? 0 : 4; j < 8; j++)
                    for (int k = 0; k <= maxDegree; k++)
                    {
                        // A value is read from the old block only if the old layout had it and
                        // bytes remain; otherwise the fill value is used.
                        if ((harmBA.counter < lengthOfHarmBA) && ((arcConfig.harm & (1 << j)) != 0) && ((oldOnlyOdd || k % 2 == 0)) && (k <= oldMaxDegree) && (i < oldNumberOfActiveFeeders))
                            oldValue = harmBA.read_u16_BE();
                        else
                            oldValue = UInt16.MaxValue; //odnosno NaN

                        if (((newArcConfig.harm & (1 << j)) != 0) && ((newOnlyOdd || k % 2 == 0)) && (k <= newMaxDegree) && (i < newNumberOfActiveFeeders))
                            newHarmBA.append_u16_BE(oldValue);
                    }

            // Second pass: same walk, but channels are selected by interharm.
            for (int i = 0; i < maxFeeders; i++)
                for (int j = i == 0 ? 0 : 4; j < 8; j++)
                    for (int k = 0; k <= maxDegree; k++)
                    {
                        if ((harmBA.counter < lengthOfHarmBA) && ((arcConfig.interharm & (1 << j)) != 0) && (oldOnlyOdd || k % 2 == 0) && (k <= oldMaxDegree) && (i < oldNumberOfActiveFeeders) && (harmBA.counter < lengthOfHarmBA))
                            oldValue = harmBA.read_u16_BE();
                        else
                            oldValue = UInt16.MaxValue; //odnosno NaN

                        if (((newArcConfig.interharm & (1 << j)) != 0) && (newOnlyOdd || k % 2 == 0) && (k <= newMaxDegree) && (i < newNumberOfActiveFeeders))
                            newHarmBA.append_u16_BE(oldValue);
                    }

            // Third pass: only channel bits 4 to 7 of harm, and only while the 0x40 flag is set in
            // the matching config. Its fill value is 32767 (UInt16.MaxValue / 2) rather than
            // 65535.
            for (int i = 0; i < maxFeeders; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k <= maxDegree; k++)
                    {
                        if ((harmBA.counter < lengthOfHarmBA) && ((arcConfig.harm & (1 << (j + 4))) != 0) && (oldOnlyOdd || k % 2 == 0) && (k <= oldMaxDegree) && oldScalar && (i < oldNumberOfActiveFeeders) && (harmBA.counter < lengthOfHarmBA))
                            oldValue = harmBA.read_u16_BE();
                        else
                            oldValue = (UInt16)(UInt16.MaxValue / 2);//odnosno NaN

                        if (((newArcConfig.harm & (1 << (j + 4))) != 0) && (newOnlyOdd || k % 2 == 0) && (k <= newMaxDegree) && newScalar && (i < newNumberOfActiveFeeders))
                            newHarmBA.append_u16_BE(oldValue);
                    }

            // The rebuilt block and the new config are stored together, so HarmBA is always read
            // with the config that describes it.
            Harm.HarmBA = newHarmBA.bytes;
            arcConfig = newArcConfig;
        }
    }

    /// <summary>
    /// Frequency and temperature part of a record; which fields exist is chosen by bits of
    /// FreqAnal.
    /// </summary>
    [NonPersistent]
    public class SmpArchiveMainf : QuadetorStructureArcConfig
    {
        private ushort _avg_f;
        private ushort _min_f;
        private ushort _max_f;
        private ushort _avg_temp;
        private ushort _min_temp;
        private ushort _max_temp;
        private byte _f_mostly;
        private byte _f_always;
        private byte _f_above;
        private byte _f_below;

        /// <summary>
        /// The length comes from the config, not from the field values.
        /// </summary>
        public ushort getArcLen(SmpArcConfig ac)
        {
            return ac.getfLength();
        }

        public SmpArchiveMainf(Session session) : base(session) { }

        public SmpArchiveMainf() { }

        public SmpArchiveMainf(ByteArray data, SmpArcConfig ac)
        {
            fromByteArray(data, ac);
        }

        public SmpArchiveMainf(ByteArray data, SmpArcConfig ac, Session session) : base(session)
        {
            fromByteArray(data, ac);
        }

        public SmpArchiveMainf(ByteArray data, SmpArcConfig ac, Session session, DevExpress.Xpo.Metadata.XPClassInfo cInfo) : base(session, cInfo)
        {
            fromByteArray(data, ac);
        }

        public ushort avg_f
        {
            get { return _avg_f; }
            set { _avg_f = value; }
        }

        public ushort min_f
        {
            get { return _min_f; }
            set { _min_f = value; }
        }

        public ushort max_f
        {
            get { return _max_f; }
            set { _max_f = value; }
        }

        public ushort avg_temp
        {
            get { return _avg_temp; }
            set { _avg_temp = value; }
        }

        public ushort min_temp
        {
            get { return _min_temp; }
            set { _min_temp = value; }
        }

        public ushort max_temp
        {
            get { return _max_temp; }
            set { _max_temp = value; }
        }

        /// <summary>
        /// 0.1% [0%-99.89%]
        /// </summary>
        public byte f_mostly
        {
            get { return _f_mostly; }
            set { _f_mostly = value; }
        }

        /// <summary>
        /// 0.1% [0%-99.89%]
        /// </summary>
        public byte f_always
        {
            get { return _f_always; }
            set { _f_always = value; }
        }

        /// <summary>
        /// 0.1% [0%-99.89%]
        /// </summary>
        public byte f_above
        {
            get { return _f_above; }
            set { _f_above = value; }
        }

        /// <summary>
        /// 0.1% [0%-99.89%]
        /// </summary>
        public byte f_below
        {
            get { return _f_below; }
            set { _f_below = value; }
        }

        /// <summary>
        /// Bit 1: average frequency and four percentage bytes (6 bytes); bit 2, only together with
        /// bit 1: max then min (4 more). Bit 4: average temperature (2 bytes); bit 8, only together
        /// with bit 4: max then min (4 more). With FreqAnal = 15 that is 16 bytes. Fields whose
        /// bits are clear keep their old values.
        /// </summary>
        public override void fromByteArray(ByteArray data, SmpArcConfig ac)
        {
            if ((ac.FreqAnal & 1) != 0)
            {
                avg_f = data.read_u16_BE();
                f_mostly = data.read_u8();
                f_always = data.read_u8();
                f_above = data.read_u8();
                f_below = data.read_u8();
                if ((ac.FreqAnal & 2) != 0)
                {
                    max_f = data.read_u16_BE();
                    min_f = data.read_u16_BE();
                }
            }
            if ((ac.FreqAnal & 4) != 0)
            {
                avg_temp = data.read_u16_BE();
                if ((ac.FreqAnal & 8) != 0)
                {
                    max_temp = data.read_u16_BE();
                    min_temp = data.read_u16_BE();
                }
            }
        }

        /// <summary>
        /// Uses the same bits and the same order as fromByteArray, so each value written here reads
        /// back into the same field.
        /// </summary>
        public override void toByteArray(ref ByteArray data, SmpArcConfig arcConfig)
        {
            if ((arcConfig.FreqAnal & 1) != 0)
            {
                data.append_u16_BE(avg_f);
                data.append_u8(f_mostly);
                data.append_u8(f_always);
                data.append_u8(f_above);
                data.append_u8(f_below);
                if ((arcConfig.FreqAnal & 2) != 0)
                {
                    data.append_u16_BE(max_f);
                    data.append_u16_BE(min_f);
                }
            }
            if ((arcConfig.FreqAnal & 4) != 0)
            {
                data.append_u16_BE(avg_temp);
                if ((arcConfig.FreqAnal & 8) != 0)
                {
                    data.append_u16_BE(max_temp);
                    data.append_u16_BE(min_temp);
                }
            }
        }
    }

    /// <summary>
    /// Harmonic block kept as raw bytes; only ChangeArcConfig looks at its inner layout.
    /// </summary>
    [NonPersistent]
    public class SmpArchiveMainHarm : QuadetorStructureArcConfig
    {
        private byte[] _HarmBA;

        public ushort getArcLen(SmpArcConfig ac)
        {
            return ac.getHarmLength();
        }

        public SmpArchiveMainHarm(Session session) : base(session) { }

        public SmpArchiveMainHarm() { }

        public SmpArchiveMainHarm(ByteArray data, SmpArcConfig ac, Session session) : base(session)
        {
            fromByteArray(data, ac);
        }

        public SmpArchiveMainHarm(ByteArray structure, SmpArcConfig ac)
        {
            fromByteArray(structure, ac);
        }

        [NonPersistent]
        public byte[] HarmBA
        {
            get { return _HarmBA; }
            set { _HarmBA = value; }
        }

        public override void fromByteArray(ByteArray data, SmpArcConfig ac)
        {
            // Seeks to an absolute offset, 15 plus the U, I, THD, power and f lengths from the
            // config, so it does not depend on where earlier reads left the counter.
            data.counter = (ushort)(15 + ac.getULength() + ac.getILength() + ac.getTHDLength() + ac.getPowersLength() + ac.getfLength());
            HarmBA = data.read_ByteArray(ac.getHarmLength()).bytes;
        }

        public override void toByteArray(ref ByteArray data, SmpArcConfig arcConfig)
        {
            data.counter = (ushort)(15 + arcConfig.getULength() + arcConfig.getILength() + arcConfig.getTHDLength() + arcConfig.getPowersLength() + arcConfig.getfLength());
            // With no block, nothing is appended and the counter stays at the harmonic offset.
            if (HarmBA != null)
                data.append_ByteArray(HarmBA);
        }
    }
}
