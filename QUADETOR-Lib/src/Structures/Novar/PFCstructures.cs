/*
 * Converts two device structures between fixed-layout big-endian byte buffers and objects, and
 * moves the configuration structure to and from a UniversalConfigs store. For NovPCType, data
 * comes in from the device through fromByteArray and goes out through toByteArray. The two methods
 * must walk the fields in exactly the same order. ConToUni and UniToCon copy the same fields to
 * and from the "Device" section of a UniversalConfigs under PFC_C_ keys, with extra values that
 * never go on the wire. Cmax is shared between those two methods and sets how the CLVal table is
 * flattened. NovPDebug can only be read from bytes, and it optionally decodes an extra relay
 * table.
 */
using System;
using System.Xml.Serialization;
using DevExpress.Xpo;
using QUADETOR.Eos;
using QUADETOR.Utils;
using QUADETOR.Utils.Metadata;

namespace QUADETOR.Structures.Novar
{
    /// <summary>
    /// Configuration record. The RegParType blocks, the CLVal table, the alarm settings and the
    /// limit bytes travel on the wire in the order used by fromByteArray and toByteArray. Some
    /// fields (version, AlarmDependency, the GSC_ group) exist only in the UniversalConfigs copy.
    /// </summary>
    [NonPersistent]
    public class NovPCType : CMstructure
    {
        /// <summary>
        /// Only UniToCon assigns this, from PFC_C_Version. It is not part of the byte layout, and
        /// ConToUni does not write it back.
        /// </summary>
        public int version;
        public UInt32 RegMode;
        public Byte AvgRegTime;
        /// <summary>
        /// RP1 and RP2 are fields holding a struct, so statements such as RP1.Mode = x in UniToCon
        /// change the stored value in place. If they became properties, those member assignments
        /// would no longer compile.
        /// </summary>
        [Persistent("RP1")]
        public RegParType RP1;
        [Persistent("RP2")]
        public RegParType RP2;
        public Byte Group;
        /// <summary>
        /// Signed, but it travels as a raw byte. A wire byte 0xFE reads back as -2, and -2 is
        /// written again as 0xFE.
        /// </summary>
        public SByte T2CPower;
        public UInt16 DischargeTime1;
        public UInt16 DischargeTime2;
        /// <summary>
        /// The table is indexed [band, step]: 6 bands and room for 24 steps. The byte layout
        /// carries only steps 0 to 17. Steps 18 to 23 can be filled only through UniToCon when the
        /// stored array has 144 values.
        /// </summary>
        [XmlIgnore, NonPersistent]
        public float[,] CLVal = new float[6, 24];
        /// <summary>
        /// Step stride used to flatten CLVal in ConToUni and UniToCon. It starts at 18 and changes
        /// only when UniToCon sees an array length of 144 (set to 24) or any other length (set to
        /// 18). It does not affect the byte layout.
        /// </summary>
        public int Cmax = 18;
        public UInt32 FixedSteps;
        public UInt32 FixedStepValue;
        public float ChokePFMargin;
        public Byte Fast1;
        public Byte Fast2;
        public UInt32 AlarmSig;
        public UInt32 AlarmAction;
        public UInt32 AlarmCQ;
        /// <summary>
        /// The wire loops read and write exactly 17 entries. UniToCon replaces this array with
        /// whatever array the store returns, so the length must stay at least 17 for toByteArray to
        /// work.
        /// </summary>
        [NonPersistent]
        public Int16[] AlarmLimit = new Int16[17];
        public Int16 AlarmLimitOE;
        public UInt16 AlarmLimit2;
        /// <summary>
        /// Not in the byte layout. It passes only between this object and UniversalConfigs.
        /// </summary>
        public UInt64 AlarmDependency;
        /// <summary>
        /// Same 17-entry rule as AlarmLimit: both wire loops index 0 to 16, and UniToCon swaps in
        /// the returned array.
        /// </summary>
        [DbType("binary(17)")]
        public Byte[] AlarmDelay = new Byte[17];
        public UInt16 FixedStepsFHA;
        public SByte TFANLimit1;
        public SByte TFANLimit2;
        public SByte THEATLimit1;
        public SByte THEATLimit2;
        public SByte ULimit1;
        public SByte ULimit2;
        public Byte THDLimit1;
        public Byte THDLimit2;
        public Byte CHLLimit;
        public Byte TLimit;
        public Byte SwitchNoLimit;
        public UInt16 PWeight;
        public UInt16 QLWeight;
        public UInt16 QCWeight;
        public Byte RemoteControl;
        public Byte ExtCosValue1;
        public Byte ExtCosValue2;
        public Byte ExtCosValue3;
        public Byte ExtCosValue4;
        public Byte ExtCosValue5;
        public Byte ExtCosValueRes1;
        public Byte ExtCosValueRes2;
        public Byte RemoteControlTimeout;
        public Byte OutputTypeClassification;
        public UInt16 OutputTypeClassificationTolerance;
        /// <summary>
        /// Float form of the absolute tolerance. The UInt16 property below is a view of this value
        /// scaled by 10000, and that property is what travels on the wire.
        /// </summary>
        [NonPersistent]
        public float OutputTypeClassificationToleranceAbsF;
        /// <summary>
        /// The getter scales by 10000 and truncates, so 0.5 becomes 5000. The setter divides, so
        /// 5000 becomes 0.5. A UInt16 holds at most 65535, so only values from 0 to 6.5535 fit.
        /// </summary>
        public UInt16 OutputTypeClassificationToleranceAbs
        {
            get { return (UInt16)(OutputTypeClassificationToleranceAbsF * 10000); }
            set { OutputTypeClassificationToleranceAbsF = (float)value / 10000f; }
        }
        public Byte OutputMaxMinRatio;
        public Byte OutputTypeCheckTolerance;
        public Byte OutputTypeCheckAttempts;
        /// <summary>
        /// These GSC_ fields are never in the byte layout. UniToCon fills them from the store,
        /// ConToUni writes them back, and GSC_presented records whether the store had a
        /// grid-support entry.
        /// </summary>
        [NonPersistent]
        public bool GSC_presented;
        [NonPersistent]
        public byte GSC_GridSupport;
        [NonPersistent]
        public byte[] GSC_GSupportType = new byte[2];
        [NonPersistent]
        public float[] GSC_Setpoint = new float[16];
        [NonPersistent]
        public float[] GSC_Hystereze = new float[2];
        [NonPersistent]
        public float[] GSC_TargetVoltage = new float[2];
        [NonPersistent]
        public float[] GSC_CosTVRange = new float[4];
        [NonPersistent]
        public float[] GSC_SuM = new float[2];
        [NonPersistent]
        public float[] GSC_SuV = new float[2];
        public NovPCType() { }
        public NovPCType(Session session) : base(session) { }
        /// <summary>
        /// Both byte-taking constructors parse at once, so a buffer that fails the length check in
        /// fromByteArray stops construction.
        /// </summary>
        public NovPCType(ByteArray structure, Session session) : base(session) { fromByteArray(structure); }
        public NovPCType(ByteArray structure) { fromByteArray(structure); }
        /// <summary>
        /// One regulation parameter block. It is 38 bytes on the wire: 1 + 4 + 2 + 2 + 4 + 6×4 + 1.
        /// The constructor and ToBA must keep the same field order.
        /// </summary>
        public struct RegParType
        {
            public Byte Mode;
            [NullValue(float.NaN)]
            public float ReqPF;
            public UInt16 SwitchDelay1;
            public UInt16 SwitchDelay2;
            [NullValue(float.NaN)]
            public float ReqCosBandWidth;
            [NullValue(float.NaN)]
            public float OffsetCLVal1;
            [NullValue(float.NaN)]
            public float OffsetCLVal2;
            [NullValue(float.NaN)]
            public float OffsetCLVal3;
            [NullValue(float.NaN)]
            public float OffsetCLVal4;
            [NullValue(float.NaN)]
            public float OffsetCLVal5;
            [NullValue(float.NaN)]
            public float OffsetCLVal6;
            public Byte res0;

            /// <summary>
            /// Returns a new array holding the six offsets. Changing the array does not change the
            /// struct; use SetOffsetCLVal for that.
            /// </summary>
            public float[] GetOffsetCLVal()
            {
                float[] cl = { OffsetCLVal1, OffsetCLVal2, OffsetCLVal3, OffsetCLVal4, OffsetCLVal5, OffsetCLVal6 };
                return cl;
            }
            public void SetOffsetCLVal(float[] vals)
            {
                // A null array, or one with fewer than 6 entries, leaves all six offsets
                // unchanged. Entries after index 5 are ignored.
                if (vals == null) return;
                if (vals.Length < 6) return;
                OffsetCLVal1 = vals[0];
                OffsetCLVal2 = vals[1];
                OffsetCLVal3 = vals[2];
                OffsetCLVal4 = vals[3];
                OffsetCLVal5 = vals[4];
                OffsetCLVal6 = vals[5];

            }
            /// <summary>
            /// Reads sequentially from the buffer's current position, so the caller must place the
            /// position at the start of the block. fromByteArray does this by reading RP1 right
            /// after AvgRegTime and RP2 right after RP1.
            /// </summary>
            public RegParType(ByteArray ba)
            {
                Mode = ba.read_u8();
                ReqPF = ba.read_float_BE();
                SwitchDelay1 = ba.read_u16_BE();
                SwitchDelay2 = ba.read_u16_BE();
                ReqCosBandWidth = ba.read_float_BE();
                OffsetCLVal1 = ba.read_float_BE();
                OffsetCLVal2 = ba.read_float_BE();
                OffsetCLVal3 = ba.read_float_BE();
                OffsetCLVal4 = ba.read_float_BE();
                OffsetCLVal5 = ba.read_float_BE();
                OffsetCLVal6 = ba.read_float_BE();
                res0 = ba.read_u8();
            }
            /// <summary>
            /// Appends in the same order the constructor reads, so a block written here parses back
            /// to the same values.
            /// </summary>
            public void ToBA(ByteArray ba)
            {
                ba.append_u8(Mode);
                ba.append_float_BE(ReqPF);
                ba.append_u16_BE(SwitchDelay1);
                ba.append_u16_BE(SwitchDelay2);
                ba.append_float_BE(ReqCosBandWidth);
                ba.append_float_BE(OffsetCLVal1);
                ba.append_float_BE(OffsetCLVal2);
                ba.append_float_BE(OffsetCLVal3);
                ba.append_float_BE(OffsetCLVal4);
                ba.append_float_BE(OffsetCLVal5);
                ba.append_float_BE(OffsetCLVal6);
                ba.append_u8(res0);
            }

        }

        /// <summary>
        /// The length passed to the null/length check in fromByteArray and used as the starting
        /// size of the buffer in toByteArray.
        /// </summary>
        public static UInt16 GetLength() { return 680; }

        /// <summary>
        /// Decodes the device buffer field by field. Every read advances the buffer position, so
        /// the order of statements here is the wire format. Moving, adding or removing one read
        /// shifts every field after it.
        /// </summary>
        public override void fromByteArray(ByteArray ba)
        {
            ByteArray.checkNullAndLength(ba, this.ClassInfo.FullName, GetLength());
            // Starts reading at byte 0, whatever position the buffer was left at by earlier use.
            ba.counter = 0;
            RegMode = ba.read_u32_BE();
            AvgRegTime = ba.read_u8();
            RP1 = new RegParType(ba);
            RP2 = new RegParType(ba);
            Group = ba.read_u8();
            T2CPower = (SByte)ba.read_u8();
            DischargeTime1 = ba.read_u16_BE();
            DischargeTime2 = ba.read_u16_BE();

            // The stream is step-major: step 0 bands 0 to 5, then step 1, and so on. The 6 × 18
            // floats fill CLVal[band, step] for steps 0 to 17 only.
            for (int i = 0; i < 18; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    CLVal[j, i] = ba.read_float_BE();
                }
            }
            FixedSteps = ba.read_u32_BE();
            FixedStepValue = ba.read_u32_BE();
            ChokePFMargin = ba.read_float_BE();
            Fast1 = ba.read_u8();
            Fast2 = ba.read_u8();
            AlarmSig = ba.read_u32_BE();
            AlarmAction = ba.read_u32_BE();
            AlarmCQ = ba.read_u32_BE();
            for (int i = 0; i < 17; i++)
            {
                // The unsigned 16-bit value is reinterpreted as signed, so 0xFFF6 becomes -10.
                // toByteArray casts back the same way.
                AlarmLimit[i] = (Int16)ba.read_u16_BE();
            }
            AlarmLimitOE = (Int16)ba.read_u16_BE();
            AlarmLimit2 = ba.read_u16_BE();
            for (int i = 0; i < 17; i++)
            {
                AlarmDelay[i] = ba.read_u8();
            }
            FixedStepsFHA = ba.read_u16_BE();

            TFANLimit1 = (SByte)ba.read_u8();
            TFANLimit2 = (SByte)ba.read_u8();
            THEATLimit1 = (SByte)ba.read_u8();
            THEATLimit2 = (SByte)ba.read_u8();
            ULimit1 = (SByte)ba.read_u8();
            ULimit2 = (SByte)ba.read_u8();
            THDLimit1 = ba.read_u8();
            THDLimit2 = ba.read_u8();
            CHLLimit = ba.read_u8();
            TLimit = ba.read_u8();
            SwitchNoLimit = ba.read_u8();
            PWeight = ba.read_u16_BE();
            QLWeight = ba.read_u16_BE();
            QCWeight = ba.read_u16_BE();
            RemoteControl = ba.read_u8();
            ExtCosValue1 = ba.read_u8();
            ExtCosValue2 = ba.read_u8();
            ExtCosValue3 = ba.read_u8();
            ExtCosValue4 = ba.read_u8();
            ExtCosValue5 = ba.read_u8();
            ExtCosValueRes1 = ba.read_u8();
            ExtCosValueRes2 = ba.read_u8();
            RemoteControlTimeout = ba.read_u8();
            OutputTypeClassification = ba.read_u8();
            // Only one byte is read into this UInt16 field, so a value from the wire is always 0
            // to 255.
            OutputTypeClassificationTolerance = ba.read_u8();
            // Goes through the property setter, so the float field receives the value divided by
            // 10000.
            OutputTypeClassificationToleranceAbs = ba.read_u16_BE();
            OutputMaxMinRatio = ba.read_u8();
            OutputTypeCheckTolerance = ba.read_u8();
            OutputTypeCheckAttempts = ba.read_u8();
            // for future
            ba.read_u8();
            // These reserved bytes are read and dropped, so anything the device sends there is not
            // kept.
            ba.read_u32_BE();ba.read_u32_BE();
            ba.read_u32_BE();ba.read_u32_BE();
            ba.read_u32_BE();ba.read_u32_BE();
            ba.read_u32_BE();ba.read_u32_BE();
            ba.read_u32_BE();ba.read_u32_BE();
            

        }
        /// <summary>
        /// Encodes in exactly the order fromByteArray decodes. Any change here needs the matching
        /// change there.
        /// </summary>
        public override ByteArray toByteArray()
        {
            ByteArray ba = new ByteArray(GetLength());
            ba.append_u32_BE(RegMode);
            ba.append_u8(AvgRegTime);
            RP1.ToBA(ba);
            RP2.ToBA(ba);
            ba.append_u8(Group);
            ba.append_u8((byte)T2CPower);
            ba.append_u16_BE(DischargeTime1);
            ba.append_u16_BE(DischargeTime2);
            // Same step-major order as the decoder. Only steps 0 to 17 are written, whatever Cmax
            // is.
            for (int i = 0; i < 18; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    ba.append_float_BE(CLVal[j, i]);
                }
            }
            ba.append_u32_BE(FixedSteps);
            ba.append_u32_BE(FixedStepValue);
            ba.append_float_BE(ChokePFMargin);
            ba.append_u8(Fast1);
            ba.append_u8(Fast2);
            ba.append_u32_BE(AlarmSig);
            ba.append_u32_BE(AlarmAction);
            ba.append_u32_BE(AlarmCQ);
            for (int i = 0; i < 17; i++)
            {
                // The signed value goes out as its raw 16 bits, so -10 is sent as 0xFFF6.
                ba.append_u16_BE((UInt16)AlarmLimit[i]);
            }
            ba.append_u16_BE((UInt16)AlarmLimitOE);
            ba.append_u16_BE(AlarmLimit2);
            for (int i = 0; i < 17; i++)
            {
                ba.append_u8(AlarmDelay[i]);
            }
            ba.append_u16_BE(FixedStepsFHA);
            ba.append_u8((byte)TFANLimit1);
            ba.append_u8((byte)TFANLimit2);
            ba.append_u8((byte)THEATLimit1);
            ba.append_u8((byte)THEATLimit2);
            ba.append_u8((byte)ULimit1);
            ba.append_u8((byte)ULimit2);
            ba.append_u8(THDLimit1);
            ba.append_u8(THDLimit2);
            ba.append_u8(CHLLimit);
            ba.append_u8(TLimit);
            ba.append_u8(SwitchNoLimit);
            ba.append_u16_BE(PWeight);
            ba.append_u16_BE(QLWeight);
            ba.append_u16_BE(QCWeight);
            ba.append_u8(RemoteControl);
            ba.append_u8(ExtCosValue1);
            ba.append_u8(ExtCosValue2);
            ba.append_u8(ExtCosValue3);
            ba.append_u8(ExtCosValue4);
            ba.append_u8(ExtCosValue5);
            ba.append_u8(ExtCosValueRes1);
            ba.append_u8(ExtCosValueRes2);
            ba.append_u8(RemoteControlTimeout);
            ba.append_u8(OutputTypeClassification);
            // The cast keeps only the low byte, so a stored 300 goes out as 44.
            ba.append_u8((byte)OutputTypeClassificationTolerance);
            ba.append_u16_BE(OutputTypeClassificationToleranceAbs);
            ba.append_u8(OutputMaxMinRatio);
            ba.append_u8(OutputTypeCheckTolerance);
            ba.append_u8(OutputTypeCheckAttempts);
            // for future
            ba.append_u8(0);
            // The reserved tail is always sent as zeros.
            ba.append_u32_BE(0);ba.append_u32_BE(0);
            ba.append_u32_BE(0);ba.append_u32_BE(0);
            ba.append_u32_BE(0);ba.append_u32_BE(0);
            ba.append_u32_BE(0);ba.append_u32_BE(0);
            ba.append_u32_BE(0);ba.append_u32_BE(0);
            return ba;
        }
        /// <summary>
        /// Copies every field into the "Device" section. Two-part fields are grouped into arrays,
        /// and CLVal is flattened using Cmax.
        /// </summary>
        public void ConToUni(UniversalConfigs uni )
        {
            // Any exception ends the copy silently. Keys written before the failure stay written,
            // and later ones are skipped.
            try
            {
                int ic = uni.GetConfIC("Device");
                uni.SetValue<int>(ic, "PFC_C_RegMode", RegMode);
                uni.SetValue<Byte>(ic, "PFC_C_AvgRegTime", AvgRegTime);
                uni.SetValue<Byte>(ic, "PFC_C_R1_Mode", RP1.Mode);
                uni.SetValue<Byte>(ic, "PFC_C_R2_Mode", RP2.Mode);
                uni.SetValue<float>(ic, "PFC_C_R1_ReqPF", RP1.ReqPF);
                uni.SetValue<float>(ic, "PFC_C_R2_ReqPF", RP2.ReqPF);
                uni.SetValue<UInt16[]>(ic, "PFC_C_R1_SwitchDelay", (new UInt16[] { RP1.SwitchDelay1, RP1.SwitchDelay2 }));
                uni.SetValue<UInt16[]>(ic, "PFC_C_R2_SwitchDelay", (new UInt16[] { RP2.SwitchDelay1, RP2.SwitchDelay2 }));
                uni.SetValue<float>(ic, "PFC_C_R1_ReqCosBandWidthF", RP1.ReqCosBandWidth);
                uni.SetValue<float>(ic, "PFC_C_R2_ReqCosBandWidthF", RP2.ReqCosBandWidth);
                uni.SetValue<float[]>(ic, "PFC_C_R1_OffsetCLVal", new float[] { RP1.OffsetCLVal1, RP1.OffsetCLVal2, RP1.OffsetCLVal3, RP1.OffsetCLVal4, RP1.OffsetCLVal5, RP1.OffsetCLVal6 });
                uni.SetValue<float[]>(ic, "PFC_C_R2_OffsetCLVal", new float[] { RP2.OffsetCLVal1, RP2.OffsetCLVal2, RP2.OffsetCLVal3, RP2.OffsetCLVal4, RP2.OffsetCLVal5, RP2.OffsetCLVal6 });
                uni.SetValue<Byte>(ic, "PFC_C_Group", Group);
                uni.SetValue<SByte>(ic, "PFC_C_T2C_Power", T2CPower);
                uni.SetValue<UInt16[]>(ic, "PFC_C_DischargeTime", new UInt16[] { DischargeTime1, DischargeTime2 });
                // CLVal
                float[] cl = new float[Cmax * 6];
                // The flattened array is band-major: index = step + band × Cmax. With Cmax 18,
                // band 2 step 5 lands at 5 + 36 = 41, and the array holds 108 values. With Cmax 24
                // it holds 144.
                for (byte s = 0; s < Cmax; s++)
                    for (byte b = 0; b < 6; b++)
                        cl[s + b * Cmax] = CLVal[b, s];
                uni.SetValue<float[]>(ic, "PFC_C_CLVal", cl);
                uni.SetValue<int>(ic, "PFC_C_FixedSteps", FixedSteps);
                uni.SetValue<int>(ic, "PFC_C_FixedStepValue", FixedStepValue);
                uni.SetValue<float>(ic, "PFC_C_ChokePFMargin", ChokePFMargin);
                uni.SetValue<Byte>(ic, "PFC_C_Fast1", Fast1);
                uni.SetValue<Byte>(ic, "PFC_C_Fast2", Fast2);

                uni.SetValue<int>(ic, "PFC_C_AlarmSig", AlarmSig);
                uni.SetValue<int>(ic, "PFC_C_AlarmAction", AlarmAction);
                uni.SetValue<int>(ic, "PFC_C_AlarmCQ", AlarmCQ);
                uni.SetValue<UInt16[]>(ic, "PFC_C_AlarmLimit", AlarmLimit);
                uni.SetValue<UInt16>(ic, "PFC_C_AlarmLimitOE", AlarmLimitOE);
                uni.SetValue<UInt16>(ic, "PFC_C_AlarmLimit2", AlarmLimit2);
                uni.SetValue<UInt64>(ic, "PFC_C_AlarmDependency", AlarmDependency);
                uni.SetValue<Byte[]>(ic, "PFC_C_AlarmDelay", AlarmDelay);
                uni.SetValue<UInt16>(ic, "PFC_C_FixedStepsFHA", FixedStepsFHA);
                // The six signed limits are stored as raw bytes, so -5 becomes 251. UniToCon casts
                // them back to signed.
                uni.SetValue<Byte[]>(ic, "PFC_C_TFanHeatLimit", new Byte[] { (byte)TFANLimit1, (byte)TFANLimit2, (byte)THEATLimit1, (byte)THEATLimit2, (byte)ULimit1, (byte)ULimit2 });
                uni.SetValue<Byte[]>(ic, "PFC_C_THDLimit", new Byte[] { THDLimit1, THDLimit2 });
                uni.SetValue<Byte>(ic, "PFC_C_CHLLimit", CHLLimit);
                uni.SetValue<Byte>(ic, "PFC_C_TLimit", TLimit);
                uni.SetValue<Byte>(ic, "PFC_C_SwitchNoLimit", SwitchNoLimit);
                uni.SetValue<UInt16>(ic, "PFC_C_PWeight", PWeight);
                uni.SetValue<UInt16>(ic, "PFC_C_QLWeight", QLWeight);
                uni.SetValue<UInt16>(ic, "PFC_C_QCWeight", QCWeight);
                uni.SetValue<Byte>(ic, "PFC_C_RemoteControl", RemoteControl);
                uni.SetValue<Byte[]>(ic, "PFC_C_ExtCosValue", new Byte[] { ExtCosValue1, ExtCosValue2, ExtCosValue3, ExtCosValue4, ExtCosValue5 });
                uni.SetValue<Byte[]>(ic, "PFC_C_ExtCosValueRes", new Byte[] { ExtCosValueRes1, ExtCosValueRes2 });
                uni.SetValue<Byte>(ic, "PFC_C_OTC", OutputTypeClassification);
                uni.SetValue<UInt16>(ic, "PFC_C_OTCT", OutputTypeClassificationTolerance);
                uni.SetValue<UInt16>(ic, "PFC_C_OTCTA", OutputTypeClassificationToleranceAbs);
                // The absolute tolerance is stored in both its scaled UInt16 form and its float
                // form. UniToCon prefers the float form and falls back to the scaled one.
                uni.SetValue<float>(ic, "PFC_C_OTCTAF", OutputTypeClassificationToleranceAbsF);
                uni.SetValue<Byte>(ic, "PFC_C_OMMR", OutputMaxMinRatio);
                uni.SetValue<Byte>(ic, "PFC_C_OTCTR", OutputTypeCheckTolerance);
                uni.SetValue<Byte>(ic, "PFC_C_OTCA", OutputTypeCheckAttempts);
                uni.SetValue<Byte>(ic, "PFC_C_GSC_GridSupport", GSC_GridSupport);
                uni.SetValue<Byte[]>(ic, "PFC_C_GSC_GSupportType", new Byte[] { GSC_GSupportType[0], GSC_GSupportType[1] });
                // Copies the first 16 setpoints into a new array, so later changes to GSC_Setpoint
                // do not reach the stored value through this call.
                float[] setp = new float[16];
                for (int i = 0; i < 16; i++) setp[i] = GSC_Setpoint[i];
                uni.SetValue<float[]>(ic, "PFC_C_GSC_Setpoint", setp);
                uni.SetValue<float[]>(ic, "PFC_C_GSC_Hystereze", new float[] { GSC_Hystereze[0], GSC_Hystereze[1] });
                uni.SetValue<float[]>(ic, "PFC_C_GSC_TargetVoltage", new float[] { GSC_TargetVoltage[0], GSC_TargetVoltage[1] });
                uni.SetValue<float[]>(ic, "PFC_C_GSC_CosTVRange", new float[] { GSC_CosTVRange[0], GSC_CosTVRange[1], GSC_CosTVRange[2], GSC_CosTVRange[3] });
                uni.SetValue<float[]>(ic, "PFC_C_GSC_SuM", new float[] { GSC_SuM[0], GSC_SuM[1] });
                uni.SetValue<float[]>(ic, "PFC_C_GSC_SuV", new float[] { GSC_SuV[0], GSC_SuV[1] });
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Reverse of ConToUni. Each key is read with a default: zeros or zero-filled arrays, and
        /// 255 for the grid-support presence probe. Array values are unpacked by index, so a stored
        /// array shorter than expected throws.
        /// </summary>
        public void UniToCon(UniversalConfigs uni)
        {
            // As in ConToUni, any exception stops the copy silently. Fields assigned before it
            // hold new values, and the rest keep their old ones.
            try
            {
                int ic = uni.GetConfIC("Device");
                version = uni.GetValue<int>(ic, "PFC_C_Version", 0);
                RegMode = uni.GetValue<UInt32>(ic, "PFC_C_RegMode", 0);
                AvgRegTime = uni.GetValue<Byte>(ic, "PFC_C_AvgRegTime", 0);
                RP1.Mode = uni.GetValue<Byte>(ic, "PFC_C_R1_Mode", 0);
                RP2.Mode = uni.GetValue<Byte>(ic, "PFC_C_R2_Mode", 0);
                RP1.ReqPF = uni.GetValue<float>(ic, "PFC_C_R1_ReqPF", 0);
                RP2.ReqPF = uni.GetValue<float>(ic, "PFC_C_R2_ReqPF", 0);
                // Index 0 and index 1 of the returned array are read directly. The default array
                // has exactly two entries.
                UInt16[] tsd = uni.GetValue<UInt16[]>(ic, "PFC_C_R1_SwitchDelay", new UInt16[2]);
                RP1.SwitchDelay1 = tsd[0];
                RP1.SwitchDelay2 = tsd[1];
                tsd = uni.GetValue<UInt16[]>(ic, "PFC_C_R2_SwitchDelay", new UInt16[2]);
                RP2.SwitchDelay1 = tsd[0];
                RP2.SwitchDelay2 = tsd[1];
                RP1.ReqCosBandWidth = uni.GetValue<float>(ic, "PFC_C_R1_ReqCosBandWidthF", 0);
                RP2.ReqCosBandWidth = uni.GetValue<float>(ic, "PFC_C_R2_ReqCosBandWidthF", 0);
                float[] cl = uni.GetValue<float[]>(ic, "PFC_C_R1_OffsetCLVal", new float[6]);
                RP1.OffsetCLVal1 = cl[0];
                RP1.OffsetCLVal2 = cl[1];
                RP1.OffsetCLVal3 = cl[2];
                RP1.OffsetCLVal4 = cl[3];
                RP1.OffsetCLVal5 = cl[4];
                RP1.OffsetCLVal6 = cl[5];
                cl = uni.GetValue<float[]>(ic, "PFC_C_R2_OffsetCLVal", new float[6]);
                RP2.OffsetCLVal1 = cl[0];
                RP2.OffsetCLVal2 = cl[1];
                RP2.OffsetCLVal3 = cl[2];
                RP2.OffsetCLVal4 = cl[3];
                RP2.OffsetCLVal5 = cl[4];
                RP2.OffsetCLVal6 = cl[5];
                Group = uni.GetValue<Byte>(ic, "PFC_C_Group", 0);
                T2CPower = uni.GetValue<SByte>(ic, "PFC_C_T2C_Power", 0);
                tsd = uni.GetValue<UInt16[]>(ic, "PFC_C_DischargeTime", new UInt16[2]);
                DischargeTime1 = tsd[0];
                DischargeTime2 = tsd[1];

                // CLVal
                // may get more points than existing
                cl = uni.GetValue<float[]>(ic, "PFC_C_CLVal", new float[6 * 18]);
                #region 18 or 24 check
                // 144 values means 6 bands of 24 steps, so the band stride becomes 24. Any other
                // count sets the stride back to 18.
                if (cl.Length == 144)
                {
                    Cmax = 24;
                }
                else
                {
                    Cmax = 18;
                }

                #endregion
                // Fills CLVal from the band-major array. With 144 values, Cmax 24 fills all 24
                // steps. With 108 values, only steps 0 to 17 are filled and steps 18 to 23 keep
                // their previous contents. For example, with Cmax 18, cl[41] goes to CLVal[2, 5].
                for (byte s = 0; s < Cmax; s++)
                    for (byte b = 0; b < 6; b++)
                        CLVal[b, s] = cl[s + b * Cmax];

                FixedSteps = uni.GetValue<UInt32>(ic, "PFC_C_FixedSteps", 0);
                FixedStepValue = uni.GetValue<UInt32>(ic, "PFC_C_FixedStepValue", 0);
                ChokePFMargin = uni.GetValue<float>(ic, "PFC_C_ChokePFMargin", 0);
                Fast1 = uni.GetValue<Byte>(ic, "PFC_C_Fast1", 0);
                Fast2 = uni.GetValue<Byte>(ic, "PFC_C_Fast2", 0);

                AlarmSig = uni.GetValue<UInt32>(ic, "PFC_C_AlarmSig", 0);
                AlarmAction = uni.GetValue<UInt32>(ic, "PFC_C_AlarmAction", 0);
                AlarmCQ = uni.GetValue<UInt32>(ic, "PFC_C_AlarmCQ", 0);
                // This assignment replaces the AlarmLimit array itself rather than copying into
                // it. The same applies to AlarmDelay and every GSC_ array below.
                AlarmLimit = uni.GetValue<Int16[]>(ic, "PFC_C_AlarmLimit", new Int16[17]);
                AlarmLimitOE = uni.GetValue<Int16>(ic, "PFC_C_AlarmLimitOE", 0);
                AlarmLimit2 = uni.GetValue<UInt16>(ic, "PFC_C_AlarmLimit2", 0);
                AlarmDependency = uni.GetValue<UInt64>(ic, "PFC_C_AlarmDependency", 0);
                AlarmDelay = uni.GetValue<Byte[]>(ic, "PFC_C_AlarmDelay", new Byte[17]);
                FixedStepsFHA = uni.GetValue<UInt16>(ic, "PFC_C_FixedStepsFHA", 0);

                // The bytes are turned back into signed values, so a stored 251 gives -5.
                Byte[] ba = uni.GetValue<Byte[]>(ic, "PFC_C_TFanHeatLimit", new Byte[6]);
                TFANLimit1 = (SByte)ba[0];
                TFANLimit2 = (SByte)ba[1];
                THEATLimit1 = (SByte)ba[2];
                THEATLimit2 = (SByte)ba[3];
                ULimit1 = (SByte)ba[4];
                ULimit2 = (SByte)ba[5];
                ba = uni.GetValue<Byte[]>(ic, "PFC_C_THDLimit", new Byte[2]);
                THDLimit1 = ba[0];
                THDLimit2 = ba[1];
                CHLLimit = uni.GetValue<Byte>(ic, "PFC_C_CHLLimit", 0);
                TLimit = uni.GetValue<Byte>(ic, "PFC_C_TLimit", 0);
                SwitchNoLimit = uni.GetValue<Byte>(ic, "PFC_C_SwitchNoLimit", 0);
                PWeight = uni.GetValue<UInt16>(ic, "PFC_C_PWeight", 0);
                QLWeight = uni.GetValue<UInt16>(ic, "PFC_C_QLWeight", 0);
                QCWeight = uni.GetValue<UInt16>(ic, "PFC_C_QCWeight", 0);
                RemoteControl = uni.GetValue<Byte>(ic, "PFC_C_RemoteControl", 0);
                ba = uni.GetValue<Byte[]>(ic, "PFC_C_ExtCosValue", new Byte[5]);
                ExtCosValue1 = ba[0];
                ExtCosValue2 = ba[1];
                ExtCosValue3 = ba[2];
                ExtCosValue4 = ba[3];
                ExtCosValue5 = ba[4];
                ba = uni.GetValue<Byte[]>(ic, "PFC_C_ExtCosValueRes", new Byte[2]);
                ExtCosValueRes1 = ba[0];
                ExtCosValueRes2 = ba[1];
                OutputTypeClassification = uni.GetValue<Byte>(ic, "PFC_C_OTC", 0);
                OutputTypeClassificationTolerance = uni.GetValue<UInt16>(ic, "PFC_C_OTCT", 0);
                // The scaled value is kept only as a fallback. It is used when the float key
                // yields 0. For example, a missing PFC_C_OTCTAF with PFC_C_OTCTA = 5000 gives 0.5.
                UInt16 OTCTA = uni.GetValue<UInt16>(ic, "PFC_C_OTCTA", 0);
                OutputTypeClassificationToleranceAbsF = uni.GetValue<float>(ic, "PFC_C_OTCTAF", 0);
                if(OutputTypeClassificationToleranceAbsF == 0)
                {
                    OutputTypeClassificationToleranceAbsF = ((float)OTCTA) / 10000f;
                }
                OutputMaxMinRatio = uni.GetValue<Byte>(ic, "PFC_C_OMMR", 0);
                OutputTypeCheckTolerance = uni.GetValue<Byte>(ic, "PFC_C_OTCTR", 0);
                OutputTypeCheckAttempts = uni.GetValue<Byte>(ic, "PFC_C_OTCA", 0);



                // The key is probed with default 255. A result of 255 marks grid support as not
                // present, including when 255 is the stored value.
                Byte val = uni.GetValue<Byte>(ic, "PFC_C_GSC_GridSupport", 255);
                GSC_presented = (val == 255) ? false : true;
                // The same key is read again with default 0, so when the key is absent
                // GSC_GridSupport is 0 rather than 255.
                GSC_GridSupport = uni.GetValue<Byte>(ic, "PFC_C_GSC_GridSupport", 0);
                GSC_GSupportType = uni.GetValue<byte[]>(ic, "PFC_C_GSC_GSupportType", new byte[2]);
                GSC_Setpoint = uni.GetValue<float[]>(ic, "PFC_C_GSC_Setpoint", new float[16]);
                GSC_Hystereze = uni.GetValue<float[]>(ic, "PFC_C_GSC_Hystereze", new float[2]);
                GSC_TargetVoltage = uni.GetValue<float[]>(ic, "PFC_C_GSC_TargetVoltage", new float[2]);
                GSC_CosTVRange = uni.GetValue<float[]>(ic, "PFC_C_GSC_CosTVRange", new float[4]);
                GSC_SuM = uni.GetValue<float[]>(ic, "PFC_C_GSC_SuM", new float[2]);
                GSC_SuV = uni.GetValue<float[]>(ic, "PFC_C_GSC_SuV", new float[2]);
            }
            catch (Exception)
            {
            }
        }
        public override byte GetCMD()
        {
            return 0x41;
        }
        public override byte SetCMD()
        {
            return 0x42;
        }
        public override bool HasPin()
        {
            return true;
        }
    }



    /// <summary>
    /// Read-only status record decoded from a device buffer. It has a fixed 285-byte base part and
    /// an optional relay table.
    /// </summary>
    [NonPersistent]
    public class NovPDebug : CMstructure
    {
        public UInt32 Con_ActualSwitchState;
        public UInt32 BadSteps;
        public UInt32[] OutputSwitchNo = new UInt32[18];
        public UInt32[] OutputSwitchOnTime = new UInt32[18];
        public Byte State;
        public Single[] Ckmin = new Single[4];
        public UInt32 Alarm;
        public Single fidest;
        public Single fibw;
        public Single[] fi = new Single[3];
        public Single[] Qdest = new Single[4];
        public Single[] Qbw = new Single[4];
        public Single[] Q = new Single[3];
        public Single[] P = new Single[3];
        public Single[] dQ = new Single[3];
        public Single[] RegTime = new Single[4];
        public Byte[] OverC = new Byte[4];
        /// <summary>
        /// Set when the object is created, not taken from the buffer.
        /// </summary>
        public DateTime time = DateTime.Now;

        /// <summary>
        /// fromByteArray does not set Qnov or ok.
        /// </summary>
        public Single[] Qnov = new Single[4];
        public Boolean ok;

        /// <summary>
        /// Relay table indexed [aw][s][hw] with sizes 18 × 6 × 6. It stays null unless a buffer
        /// carrying the relay block is parsed.
        /// </summary>
        public int[][][] AOR;
        public NovPDebug() { }
        public NovPDebug(Session session) : base(session) { }
        public NovPDebug(ByteArray structure, Session session) : base(session) { fromByteArray(structure); }
        public NovPDebug(ByteArray structure) { fromByteArray(structure); }
        /// <summary>
        /// Base length. The relay block adds 18 × 6 × 6 × 4 = 2592 bytes, and 285 + 2592 = 2877,
        /// the second length passed to the check below.
        /// </summary>
        public static UInt16 GetLength() { return 285; }
        public override void fromByteArray(ByteArray ba)
        {
            ByteArray.checkNullAndLength(ba, this.ClassInfo.FullName, GetLength(),2877);
            bool bRelaysPresent = false;
            // The relay table is decoded only when the buffer is exactly 2877 bytes long. Any
            // other accepted length skips it and leaves AOR as it was.
            if (ba.bytes.Length==2877) bRelaysPresent = true;
            ba.counter = 0;
            Con_ActualSwitchState = ba.read_u32_BE();
            BadSteps = ba.read_u32_BE();
            for (int i = 0; i < 18; i++)
            {
                OutputSwitchNo[i] = ba.read_u32_BE();
            }
            for (int i = 0; i < 18; i++)
            {
                OutputSwitchOnTime[i] = ba.read_u32_BE();
            }
            State = ba.read_u8();
            // Alarm follows State in the stream, not in field declaration order. The wire order is
            // the one set by these reads.
            Alarm = ba.read_u32_BE();
            for (int i = 0; i < 4; i++)
            {
                Ckmin[i] = ba.read_float_BE();
            }
            fidest = ba.read_float_BE();
            fibw = ba.read_float_BE();
            for (int i = 0; i < 3; i++)
            {
                fi[i] = ba.read_float_BE();
            }
            for (int i = 0; i < 4; i++)
            {
                Qdest[i] = ba.read_float_BE();
            }
            for (int i = 0; i < 4; i++)
            {
                Qbw[i] = ba.read_float_BE();
            }
            for (int i = 0; i < 3; i++)
            {
                Q[i] = ba.read_float_BE();
            }
            for (int i = 0; i < 3; i++)
            {
                P[i] = ba.read_float_BE();
            }
            for (int i = 0; i < 3; i++)
            {
                dQ[i] = ba.read_float_BE();
            }
            for (int i = 0; i < 4; i++)
            {
                RegTime[i] = ba.read_float_BE();
            }
            for (int i = 0; i < 4; i++)
            {
                OverC[i] = ba.read_u8();
            }
            if (bRelaysPresent)
            {
                // A new jagged table is built on every parse. Values are read aw-major, then s,
                // then hw, and each value is a 32-bit unsigned number cast to int.
                AOR = new int[18][][];
                for (int aw = 0; aw < 18; aw++)
                {
                    AOR[aw] = new int[6][];
                    for (int s = 0; s < 6; s++)
                    {
                    AOR[aw][s] = new int[6];
                    for (int hw = 0; hw < 6; hw++)
                    {
                        AOR[aw][s][hw] = (int)ba.read_u32_BE();
                    }
                    }
                }
            }
        }

        public override ByteArray toByteArray()
        {
            // Always returns an empty buffer; this record is never encoded.
            return new ByteArray(0);
        }
        public override byte GetCMD()
        {
            return 0x43;
        }
        public override byte SetCMD()
        {
            // Returns 0, unlike NovPCType, which has a set command.
            return 0;
        }
        public override bool HasPin()
        {
            return false;
        }
    }

}
