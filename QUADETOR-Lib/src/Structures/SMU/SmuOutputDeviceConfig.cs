/*
 * Converts a 23-byte output configuration record: one pulse byte, then pairs of 16-bit values,
 * floats, 16-bit values, 16-bit values and bytes. fromByteArray fills each property with a fresh
 * two-element array. toByteArray writes elements 0 and 1 of every array in the same order, so each
 * array must exist and hold at least two entries or indexing throws.
 */
using System;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMU
{
    public class SmuOutputDeviceConfig : QuadetorStructure
    {
        // POSOUT 1-
        byte _PulseOut;
        // POSELNL 2, POSELNT 2
        UInt16[] _rkWh;
        // LIM 8
        float[] _Limit;
        // HYST 4
        UInt16[] _Hysteresis;
        // ACTIM 4
        UInt16[] _DelayTime;
        // RELCFG 2
        byte[] _RelayCfg;

        #region constructors and init stuff

        public SmuOutputDeviceConfig(ByteArray structure)
        {
            fromByteArray(structure);
        }

        #region metody implementace rozhrani ByteStructure
        public override void fromByteArray(ByteArray structure)
        {
            // Requires 23 bytes on reading, the same size toByteArray allocates.
            ByteArray.checkNullAndLength(structure, "SmuOutputDeviceConfig", 23);

            // Layout: PulseOut 0, rkWh 1–4, Limit 5–12, Hysteresis 13–16, DelayTime 17–20,
            // RelayCfg 21–22, giving 1 + 4 + 8 + 4 + 4 + 2 = 23.
            structure.counter = 0;
            PulseOut = structure.read_u8();
            // Each array is handed to its setter while still zero-filled and then filled in place,
            // so the setter receives the new array before its elements are read.
            rkWh = new UInt16[2];
            rkWh[0] = structure.read_u16();
            rkWh[1] = structure.read_u16();
            Limit = new float[2];
            // Limit values are four-byte floats read with the plain calls, as is every multi-byte
            // field here; no big-endian variants are used in this record.
            Limit[0] = structure.read_float();
            Limit[1] = structure.read_float();
            Hysteresis = new UInt16[2];
            Hysteresis[0] = structure.read_u16();
            Hysteresis[1] = structure.read_u16();
            DelayTime = new UInt16[2];
            DelayTime[0] = structure.read_u16();
            DelayTime[1] = structure.read_u16();
            RelayCfg = new byte[2];
            RelayCfg[0] = structure.read_u8();
            RelayCfg[1] = structure.read_u8();
        }
        #endregion

        #endregion

        public byte PulseOut
        {
            get { return _PulseOut; }
            set { SetPropertyValue<byte>("PulseOut", ref _PulseOut, value); }
        }
        public UInt16[] rkWh
        {
            get { return _rkWh; }
            set { SetPropertyValue<UInt16[]>("RecInterval", ref _rkWh, value); }
        }
        public float[] Limit
        {
            get { return _Limit; }
            set { SetPropertyValue<float[]>("Limit", ref _Limit, value); }
        }
        public UInt16[] Hysteresis
        {
            get { return _Hysteresis; }
            set { SetPropertyValue<UInt16[]>("Hysteresis", ref _Hysteresis, value); }
        }
        public UInt16[] DelayTime
        {
            get { return _DelayTime; }
            set { SetPropertyValue<UInt16[]>("DelayTime", ref _DelayTime, value); }
        }
        public byte[] RelayCfg
        {
            get { return _RelayCfg; }
            set { SetPropertyValue<byte[]>("relayCfg", ref _RelayCfg, value); }
        }

        #region implementace abstraktnich metod
        public override ByteArray toByteArray()
        {
            ByteArray structure = new ByteArray(23);

            structure.counter = 0;
            structure.append_u8(PulseOut);
            // Only indexes 0 and 1 are written. A null array throws NullReferenceException, a
            // one-element array throws IndexOutOfRangeException, and any later entries of longer
            // arrays are ignored.
            structure.append_u16(rkWh[0]);
            structure.append_u16(rkWh[1]);
            structure.append_float(Limit[0]);
            structure.append_float(Limit[1]);
            structure.append_u16(Hysteresis[0]);
            structure.append_u16(Hysteresis[1]);
            structure.append_u16(DelayTime[0]);
            structure.append_u16(DelayTime[1]);
            structure.append_u8(RelayCfg[0]);
            structure.append_u8(RelayCfg[1]);

            return structure;
        }
        #endregion
    }
}
