/*
 * Converts three fixed-size byte blocks to and from typed properties: NovESSType uses 110 bytes,
 * NovRegParType 5 and NovSetMap 6. Each class overrides fromByteArray and toByteArray, and the two
 * walk the fields in the same order. fromByteArray checks the input length, resets the cursor to
 * zero and reads field by field. toByteArray allocates a buffer of the matching size and appends
 * the same fields back. Every property setter passes its own name to SetPropertyValue from
 * QuadetorStructure, and the ByteArray constructors parse their input at once.
 */
using System;
using System.Diagnostics;

namespace QUADETOR.Structures.Novar
{
    /// <summary>
    /// Its 110-byte layout adds up as 24 bytes of single values and shorts, 20 bytes of floats, 8
    /// of counters, 28 of switch counts, 28 of on-times and a final 2 bytes.
    /// </summary>
    public class NovESSType : QuadetorStructure
    {
        private UInt16 _PrecisedSteps;
        private byte[] _MaxTHD;
        private byte _MaxCHL;
        private byte[] _MaxHar;
        private byte _Res0;
        private byte _Res1;
        private char _MaxT;
        private char _MinCos;
        private short _MaxAveP;
        private short _MaxAveQ;
        private short _MaxAveDeltaQ;
        private float[] _AveP;
        private float[] _AveQ;
        private float _AveDeltaQ;
        /// <summary>
        /// These two arrays are declared before AvePQCounter, but on the wire AvePQCounter comes
        /// first; the read and write methods, not this declaration order, set the layout.
        /// </summary>
        private UInt16[] _OutputSwitchNo64;
        private UInt16[] _OutputSwitchOnTime2H;
        private UInt16 _ManualStepValue;
        private uint[] _AvePQCounter;

        public NovESSType(ByteArray structure)
        {
            fromByteArray(structure);
        }

        /// <summary>
        /// Leaves every array null, so all of them must be assigned before toByteArray is called.
        /// </summary>
        public NovESSType()
        {

        }

        public override void fromByteArray(ByteArray structure)
        {
            ByteArray.checkNullAndLength(structure, "NovESSType", 110);
            // Resetting the cursor makes parsing start at offset 0 even if the same ByteArray was
            // read before; each read call then moves it forward by the size it consumes.
            structure.counter = 0;
            this.PrecisedSteps = structure.read_u16_BE();

            // MaxTHD and MaxHar are kept as raw bytes, 2 and 9 of them, with no numeric conversion
            // or byte-order change.
            this.MaxTHD = structure.read_Bytes(2);
            this.MaxCHL = structure.read_u8();
            this.MaxHar = structure.read_Bytes(9);
            this.Res0 = structure.read_u8();
            this.Res1 = structure.read_u8();
            // Each of these is one byte widened to char, so it holds only values 0 to 255.
            this.MaxT = (char)structure.read_u8();
            this.MinCos = (char)structure.read_u8();
            // Multi-byte values in this structure are all big-endian, so 0x01 0x2C here gives
            // MaxAveP = 300.
            this.MaxAveP = structure.read_s16_BE();
            this.MaxAveQ = structure.read_s16_BE();
            this.MaxAveDeltaQ = structure.read_s16_BE();

            // Fresh arrays are allocated on each parse, so arrays from an earlier parse are
            // replaced rather than overwritten in place.
            this.AveP = new float[2];
            this.AveP[0] = structure.read_float_BE();
            this.AveP[1] = structure.read_float_BE();

            this.AveQ = new float[2];
            this.AveQ[0] = structure.read_float_BE();
            this.AveQ[1] = structure.read_float_BE();

            this.AveDeltaQ = structure.read_float_BE();

            // At offset 44, after the five floats, which take 20 bytes starting at offset 24.
            this.AvePQCounter = new uint[2];
            this.AvePQCounter[0] = structure.read_u32_BE();
            this.AvePQCounter[1] = structure.read_u32_BE();

            // The 14 switch counts fill offsets 52 to 79, and the 14 on-times fill 80 to 107.
            this.OutputSwitchNo64 = new UInt16[14];
            for (int i = 0; i < 14; i++)
                this.OutputSwitchNo64[i] = structure.read_u16_BE();

            this.OutputSwitchOnTime2H = new UInt16[14];
            for (int i = 0; i < 14; i++)
                this.OutputSwitchOnTime2H[i] = structure.read_u16_BE();

            // The last field ends exactly at byte 110, matching the length checked before parsing.
            this.ManualStepValue = structure.read_u16_BE();
        }

        public UInt16 PrecisedSteps
        {
            get { return _PrecisedSteps; }
            set { SetPropertyValue(nameof(PrecisedSteps), ref _PrecisedSteps, value); }
        }
        public byte[] MaxTHD
        {
            get { return _MaxTHD; }
            set { SetPropertyValue(nameof(MaxTHD), ref _MaxTHD, value); }
        }
        public byte MaxCHL
        {
            get { return _MaxCHL; }
            set { SetPropertyValue(nameof(MaxCHL), ref _MaxCHL, value); }
        }
        public byte[] MaxHar
        {
            get { return _MaxHar; }
            set { SetPropertyValue(nameof(MaxHar), ref _MaxHar, value); }
        }
        public byte Res0
        {
            get { return _Res0; }
            set { SetPropertyValue(nameof(Res0), ref _Res0, value); }
        }
        public byte Res1
        {
            get { return _Res1; }
            set { SetPropertyValue(nameof(Res1), ref _Res1, value); }
        }
        public char MaxT
        {
            get { return _MaxT; }
            set { SetPropertyValue(nameof(MaxT), ref _MaxT, value); }
        }
        public char MinCos
        {
            get { return _MinCos; }
            set { SetPropertyValue(nameof(MinCos), ref _MinCos, value); }
        }
        public short MaxAveP
        {
            get { return _MaxAveP; }
            set { SetPropertyValue(nameof(MaxAveP), ref _MaxAveP, value); }
        }
        public short MaxAveQ
        {
            get { return _MaxAveQ; }
            set { SetPropertyValue(nameof(MaxAveQ), ref _MaxAveQ, value); }
        }
        public short MaxAveDeltaQ
        {
            get { return _MaxAveDeltaQ; }
            set { SetPropertyValue(nameof(MaxAveDeltaQ), ref _MaxAveDeltaQ, value); }
        }
        public float[] AveP
        {
            get { return _AveP; }
            set { SetPropertyValue(nameof(AveP), ref _AveP, value); }
        }
        public float[] AveQ
        {
            get { return _AveQ; }
            set { SetPropertyValue(nameof(AveQ), ref _AveQ, value); }
        }
        public float AveDeltaQ
        {
            get { return _AveDeltaQ; }
            set { SetPropertyValue(nameof(AveDeltaQ), ref _AveDeltaQ, value); }
        }
        public UInt16[] OutputSwitchNo64
        {
            get { return _OutputSwitchNo64; }
            set { SetPropertyValue(nameof(OutputSwitchNo64), ref _OutputSwitchNo64, value); }
        }
        public UInt16[] OutputSwitchOnTime2H
        {
            get { return _OutputSwitchOnTime2H; }
            set { SetPropertyValue(nameof(OutputSwitchOnTime2H), ref _OutputSwitchOnTime2H, value); }
        }
        public UInt16 ManualStepValue
        {
            get { return _ManualStepValue; }
            set { SetPropertyValue(nameof(ManualStepValue), ref _ManualStepValue, value); }
        }
        public uint[] AvePQCounter
        {
            get { return _AvePQCounter; }
            set { SetPropertyValue(nameof(AvePQCounter), ref _AvePQCounter, value); }
        }

        /// <summary>
        /// The output stays at 110 bytes and matches what fromByteArray reads only when MaxTHD has
        /// 2 bytes, MaxHar 9, AveP, AveQ and AvePQCounter at least 2 entries, and both switch
        /// arrays at least 14.
        /// </summary>
        public override ByteArray toByteArray()
        {
            ByteArray outp = new ByteArray(110);
            outp.counter = 0;
            outp.append_u16_BE(this.PrecisedSteps);
            outp.append_ByteArray(this.MaxTHD);
            outp.append_u8(this.MaxCHL);
            outp.append_ByteArray(this.MaxHar);
            outp.append_u8(this.Res0);
            outp.append_u8(this.Res1);
            // Casting the char back to byte keeps only its low 8 bits, so any value parsed by
            // fromByteArray round-trips unchanged.
            outp.append_u8((byte)this.MaxT);
            outp.append_u8((byte)this.MinCos);
            outp.append_s16_BE(this.MaxAveP);
            outp.append_s16_BE(this.MaxAveQ);
            outp.append_s16_BE(this.MaxAveDeltaQ);
            // Only the first two entries of each float and counter array are written; any extra
            // entries are dropped.
            outp.append_float_BE(this.AveP[0]);
            outp.append_float_BE(this.AveP[1]); 
            outp.append_float_BE(this.AveQ[0]); 
            outp.append_float_BE(this.AveQ[1]); 
            outp.append_float_BE(this.AveDeltaQ); 
            outp.append_u32_BE(this.AvePQCounter[0]);
            outp.append_u32_BE(this.AvePQCounter[1]);

            for (int i = 0; i < 14; i++)
                outp.append_u16_BE(this.OutputSwitchNo64[i]);

            for (int i = 0; i < 14; i++)
                outp.append_u16_BE(this.OutputSwitchOnTime2H[i]);

            outp.append_u16_BE(this.ManualStepValue);

            return outp;
        }
    }

    /// <summary>
    /// Its 5 bytes are ReqCos, two raw SwitchDelay bytes, ReqCosBandWidth and ReqBandLinLimit, in
    /// that order.
    /// </summary>
    public class NovRegParType: QuadetorStructure
    {
        private char _ReqCos;
        private byte[] _SwitchDelay;
        private byte _ReqCosBandWidth;
        private char _ReqBandLinLimit;

        public NovRegParType()
        {

        }

        public NovRegParType(ByteArray structure)
        {
            fromByteArray(structure);
        }

        public override void fromByteArray(ByteArray structure)
        {
            ByteArray.checkNullAndLength(structure, "NovregParType", 5);
            structure.counter = 0;
            this.ReqCos = (char)structure.read_u8();
            this.SwitchDelay = new byte[2];
            // SwitchDelay takes the two bytes as-is, so their order is kept rather than being
            // combined into a 16-bit number.
            this.SwitchDelay = structure.read_ByteArray(2).bytes;
            this.ReqCosBandWidth = structure.read_u8();
            this.ReqBandLinLimit = (char)structure.read_u8();
        }

        public char ReqCos
        {
            get { return _ReqCos; }
            set { SetPropertyValue(nameof(ReqCos), ref _ReqCos, value); }
        }
        public byte[] SwitchDelay
        {
            get { return _SwitchDelay; }
            set { SetPropertyValue(nameof(SwitchDelay), ref _SwitchDelay, value); }
        }
        public byte ReqCosBandWidth
        {
            get { return _ReqCosBandWidth; }
            set { SetPropertyValue(nameof(ReqCosBandWidth), ref _ReqCosBandWidth, value); }
        }
        public char ReqBandLinLimit
        {
            get { return _ReqBandLinLimit; }
            set { SetPropertyValue(nameof(ReqBandLinLimit), ref _ReqBandLinLimit, value); }
        }

        /// <summary>
        /// Writes exactly 5 bytes only if SwitchDelay holds 2 bytes; both char fields are narrowed
        /// to their low byte.
        /// </summary>
        public override ByteArray toByteArray()
        {
            ByteArray outp = new ByteArray(5);
            outp.counter = 0;
            outp.append_u8((byte)this.ReqCos);
            outp.append_ByteArray(this.SwitchDelay);
            outp.append_u8(this.ReqCosBandWidth);
            outp.append_u8((byte)this.ReqBandLinLimit);

            return outp;
        }

    }

    /// <summary>
    /// Has no parameterless constructor, so an instance can only be created from a 6-byte block.
    /// </summary>
    public class NovSetMap: QuadetorStructure
    {
        private byte _ClearLimit;
        private UInt16 _ClearLimitSwitchNo;
        private byte _Switch;
        private UInt16 _ClearSwitchOnTime;

        public NovSetMap(ByteArray structure)
        {
            fromByteArray(structure);
        }

        public override void fromByteArray(ByteArray structure)
        {
            ByteArray.checkNullAndLength(structure, "NovSetMap", 6);
            structure.counter = 0;
            this.ClearLimit = structure.read_u8();
            // These two 16-bit fields use read_u16 and append_u16 instead of the _BE methods used
            // in the other structures. Their byte order is whatever those ByteArray methods use,
            // and reading and writing stay consistent because they use the matching pair.
            this.ClearLimitSwitchNo = structure.read_u16();
            this.Switch = structure.read_u8();
            this.ClearSwitchOnTime = structure.read_u16();
        }

        public byte ClearLimit
        {
            get { return _ClearLimit; }
            set { SetPropertyValue(nameof(ClearLimit), ref _ClearLimit, value); }
        }
        public UInt16 ClearLimitSwitchNo
        {
            get { return _ClearLimitSwitchNo; }
            set { SetPropertyValue(nameof(ClearLimitSwitchNo), ref _ClearLimitSwitchNo, value); }
        }
        public byte Switch
        {
            get { return _Switch; }
            set { SetPropertyValue(nameof(Switch), ref _Switch, value); }
        }
        public UInt16 ClearSwitchOnTime
        {
            get { return _ClearSwitchOnTime; }
            set { SetPropertyValue(nameof(ClearSwitchOnTime), ref _ClearSwitchOnTime, value); }
        }

        /// <summary>
        /// Writes ClearLimit at offset 0, ClearLimitSwitchNo at 1 to 2, Switch at 3 and
        /// ClearSwitchOnTime at 4 to 5, mirroring fromByteArray.
        /// </summary>
        public override ByteArray toByteArray()
        {
            ByteArray outp = new ByteArray(6);
            outp.counter = 0;
            outp.append_u8(this.ClearLimit);
            outp.append_u16(this.ClearLimitSwitchNo);
            outp.append_u8(this.Switch);
            outp.append_u16(this.ClearSwitchOnTime);
            return outp;

        }
    }
}
