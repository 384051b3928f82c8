/*
 * Maps a controller configuration record between a byte buffer and XPO change-notifying
 * properties. The record comes in three lengths: 66 bytes (old), 80 bytes, and 100 bytes (new plus
 * a 20-byte extension). fromByteArray tells them apart by buffer length. toByteArray(bool) writes
 * either the 66-byte form or the 100-byte form; the overload taking CIdentification picks between
 * them from deviceType. Offsets 0 to 57 are shared by all forms and every multi-byte value is
 * big-endian. The last two bytes hold ConfigCRC, which this class copies as stored and does not
 * compute.
 */
using DevExpress.Xpo;
using QUADETOR.Lib;
using Lib.Dt.Enums;
using Lib.Functions;

namespace QUADETOR.Structures.Novar
{
    [NonPersistent]
    public class NovConfig : CMstructure
    {
        #region "Variables"
        private byte _RegMode;
        private byte _SwitchBlockDelay2;
        private byte _Res0;
        /// <summary>
        /// After parsing this holds exactly two entries. Each is built from five bytes, at offsets
        /// 2 and 7.
        /// </summary>
        private NovRegParType[] _RegPar;
        private ushort _MTP;
        private byte _SwitchBlockDelay;
        private byte _UIMode;
        private byte _CSRatio;
        private byte _Ck;
        private byte _Steps;
        private byte _QuickSteps;
        private byte _QuickControlSpeed;
        /// <summary>
        /// This holds 14 signed 16-bit values at offsets 20 to 47. toByteArray indexes 0 to 13, so
        /// a shorter array throws there.
        /// </summary>
        private short[] _CLVal;
        private ushort _FixedSteps;
        private ushort _FixedStepValue;
        private sbyte _LCosMargin;
        private ushort _AlarmSig;
        private ushort _AlarmAction;
        private byte _FixedStepsFH;
        private byte _MTN;
        private byte _Unom;
        /// <summary>
        /// THFLimit, ULimit and THDLimit are two-byte pairs in the 80- and 100-byte forms; the old
        /// form stores only THDLimit[0].
        /// </summary>
        private byte[] _THFLimit;
        private byte[] _ULimit;
        private byte[] _THDLimit;
        private byte _CHLLimit;
        private byte _TLimit;
        private byte _SwitchNoLimit;
        private byte _TCF;
        private byte _ScanFreq;
        private byte _PWeight;
        private byte _QWeight;
        private byte _DeviceAddr;
        private byte _RemoteBdRate;
        private byte _AvePQWindowLength;
        private ushort _ConfigCRC;
        /// <summary>
        /// The public fields from RemoteControl to OffsetRes exist only in the 100-byte form. They
        /// are plain fields, so assigning them raises no XPO change notification.
        /// </summary>
        public byte RemoteControl;
        /// <summary>
        /// The sizes 5, 4, 2 and 4 match the byte counts of the extension block. toByteArray
        /// appends these arrays whole, so a different length shifts every later byte and the total
        /// size.
        /// </summary>
        public byte[] ExtCosValue = new byte[5];
        public byte[] ExtCosValueRes = new byte[4];
        public short[] OffsetCLVal = new short[2];
        public byte OffsetMode;
        public byte RemoteControlTimeout;
        public byte[] OffsetRes = new byte[4];
        #endregion

        #region "Construktor"
        /// <summary>
        /// The parameterless constructors leave RegPar, CLVal and the limit arrays null.
        /// toByteArray then fails on RegPar[0] unless fromByteArray ran first or the caller filled
        /// them.
        /// </summary>
        public NovConfig()
        {
        }

        public NovConfig(Session session) : base(session)
        {
        }

        public NovConfig(ByteArray structure, Session session) : base(session)
        {
            fromByteArray(structure);
        }

        public NovConfig(ByteArray structure)
        {
            fromByteArray(structure);
        }
        #endregion

        #region "Implementováno"
        public override void fromByteArray(ByteArray structure)
        {
            // The length check runs before any read. Its three lengths are the only ones the
            // branches below distinguish.
            ByteArray.checkNullAndLength(structure, "NovConfig", 66, 80, 100);
            // An 80-byte buffer is neither old nor very_new. It takes the newer middle fields but
            // skips the extension block.
            bool old = structure.bytes.Length == 66;
            bool very_new = structure.bytes.Length == 100;
            // The counter is reset so parsing starts at byte 0 whatever was read from this buffer
            // before.
            structure.counter = 0;
            RegMode = structure.read_u8();
            SwitchBlockDelay2 = structure.read_u8();
            RegPar = new NovRegParType[2];
            RegPar[0] = new NovRegParType(structure.read_ByteArray(5));
            RegPar[1] = new NovRegParType(structure.read_ByteArray(5));
            MTP = structure.read_u16_BE();
            SwitchBlockDelay = structure.read_u8();
            UIMode = structure.read_u8();
            CSRatio = structure.read_u8();
            Ck = structure.read_u8();
            Steps = structure.read_u8();
            QuickSteps = structure.read_u8();
            CLVal = new short[14];
            for (int i = 0, loopTo = 14 - 1; i <= loopTo; i++)
                CLVal[i] = structure.read_s16_BE();
            FixedSteps = structure.read_u16_BE();
            FixedStepValue = structure.read_u16_BE();
            LCosMargin = structure.read_s8();
            QuickControlSpeed = structure.read_u8();
            AlarmSig = structure.read_u16_BE();
            AlarmAction = structure.read_u16_BE();
            // From offset 58 the old form has two bytes (a THD limit, then SwitchNoLimit) before
            // the common tail, while the newer forms have fourteen bytes here.
            if (old)
            {
                // Fields missing from the old form are zeroed, and each limit array gets two
                // entries. An old record can therefore later be written with toByteArray(false)
                // without null arrays. THDLimit keeps the single byte read as entry 0.
                FixedStepsFH = 0;
                MTN = 0;
                Unom = 0;
                THFLimit = new byte[2];
                ULimit = new byte[2];
                THDLimit = new byte[2];
                THDLimit[0] = structure.read_u8();
                THDLimit[1] = 0;
                CHLLimit = 0;
                TLimit = 0;
                SwitchNoLimit = structure.read_u8();
                TCF = 0;
                ScanFreq = 0;                
            }
            else
            {
                // In the newer forms FixedStepsFH sits at 58, the limit pairs at 61 to 66, and
                // ScanFreq at 71.
                FixedStepsFH = structure.read_u8();
                MTN = structure.read_u8();
                Unom = structure.read_u8();
                THFLimit = structure.read_ByteArray(2).bytes;
                ULimit = structure.read_ByteArray(2).bytes;
                THDLimit = structure.read_ByteArray(2).bytes;
                CHLLimit = structure.read_u8();
                TLimit = structure.read_u8();
                SwitchNoLimit = structure.read_u8();
                TCF = structure.read_u8();
                ScanFreq = structure.read_u8();
            }

            // This common tail sits at offsets 60 to 63 in the old form and at 72 to 75 in the
            // newer ones.
            PWeight = structure.read_u8();
            QWeight = structure.read_u8();
            DeviceAddr = structure.read_u8();
            RemoteBdRate = structure.read_u8();
            // AvePQWindowLength and Res0 occupy offsets 76 and 77 only in the newer forms.
            if (old)
            {
                AvePQWindowLength = 0;
                Res0 = 0; // 1 B RES
            }
            else
            {
                AvePQWindowLength = structure.read_u8();
                Res0 = structure.read_u8(); // 1 B RES
            }

            // The 20-byte extension at offsets 78 to 97 is read only from 100-byte buffers. For 80
            // bytes these fields keep their current values: the initial arrays on a fresh object,
            // or whatever an earlier parse left.
            if (very_new)
            {
                RemoteControl = structure.read_u8();
                ExtCosValue = structure.read_Bytes(5); // 5
                ExtCosValueRes = structure.read_Bytes(4); // 4 RES
                // OffsetCLVal is written element by element, so the array must already hold at
                // least two entries.
                OffsetCLVal[0] = structure.read_s16_BE();
                OffsetCLVal[1] = structure.read_s16_BE();
                OffsetMode = structure.read_u8();
                RemoteControlTimeout = structure.read_u8();
                OffsetRes = structure.read_Bytes(4); // 4
            }
            // The checksum is the last two bytes in every form: offset 64, 78 or 98.
            ConfigCRC = structure.read_u16_BE();
        }
        
        #endregion

        #region "Getters & Setters"
        

        /// <summary>
        /// Each setter goes through XPO's SetPropertyValue, which stores the value in the backing
        /// field and raises change notification under the given name.
        /// </summary>
        public byte RegMode
        {
            get {return _RegMode;}
            set{SetPropertyValue("RegMode", ref _RegMode, value);}
        }

        public byte SwitchBlockDelay2
        {
            get {return _SwitchBlockDelay2;}
            set{SetPropertyValue("SwitchBlockDelay2", ref _SwitchBlockDelay2, value);}
        }

        /// <summary>
        /// NonPersistent keeps XPO from mapping Res0, RegPar and CLVal. The class as a whole is
        /// also marked NonPersistent.
        /// </summary>
        [NonPersistent]
        public byte Res0
        {
            get {return _Res0;}
            set{SetPropertyValue("Res0", ref _Res0, value);}
        }

        [NonPersistent]
        public NovRegParType[] RegPar
        {
            get {return _RegPar;}
            set{SetPropertyValue("RegPar", ref _RegPar, value);}
        }

        public ushort MTP
        {
            get {return _MTP;}
            set{SetPropertyValue("MTP", ref _MTP, value);}
        }

        public byte SwitchBlockDelay
        {
            get {return _SwitchBlockDelay;}
            set{SetPropertyValue("byte", ref _SwitchBlockDelay, value);}
        }

        public byte UIMode
        {
            get {return _UIMode;}
            set{SetPropertyValue("UIMode", ref _UIMode, value);}
        }

        public byte CSRatio
        {
            get {return _CSRatio;}
            set{SetPropertyValue("CSRatio", ref _CSRatio, value);}
        }

        public byte Ck
        {
            get {return _Ck;}
            set{SetPropertyValue("Ck", ref _Ck, value);}
        }

        public byte Steps
        {
            get {return _Steps;}
            set
            {
                SetPropertyValue("Steps", ref _Steps, value);
            }
        }

        public byte QuickSteps
        {
            get {return _QuickSteps;}
            set{SetPropertyValue("QuickSteps", ref _QuickSteps, value);}
        }

        public byte QuickControlSpeed
        {
            get { return _QuickControlSpeed; }
            set { SetPropertyValue("QuickControlSpeed", ref _QuickControlSpeed, value); }
        }


        [NonPersistent]
        public short[] CLVal
        {
            get {return _CLVal;}
            set{SetPropertyValue("CLVal", ref _CLVal, value);}
        }

        public ushort FixedSteps
        {
            get {return _FixedSteps;}
            set{SetPropertyValue("FixedSteps", ref _FixedSteps, value);}
        }

        public ushort FixedStepValue
        {
            get {return _FixedStepValue;}
            set{SetPropertyValue("FixedStepValue", ref _FixedStepValue, value);}
        }

        public sbyte LCosMargin
        {
            get {return _LCosMargin;}
            set{SetPropertyValue("LCosMargin", ref _LCosMargin, value);}
        }

        public ushort AlarmSig
        {
            get {return _AlarmSig;}
            set{SetPropertyValue("AlarmSig", ref _AlarmSig, value);}
        }

        public ushort AlarmAction
        {
            get {return _AlarmAction;}
            set{SetPropertyValue("AlarmAction", ref _AlarmAction, value);}
        }

        public byte FixedStepsFH
        {
            get {return _FixedStepsFH;}
            set{SetPropertyValue("FixedStepsFH", ref _FixedStepsFH, value);}
        }

        public byte MTN
        {
            get {return _MTN;}
            set{SetPropertyValue("MTN", ref _MTN, value);}
        }

        public byte Unom
        {
            get {return _Unom;}
            set{SetPropertyValue("Unom", ref _Unom, value);}
        }

        public byte[] THFLimit
        {
            get {return _THFLimit;}
            set{SetPropertyValue("THFLimit", ref _THFLimit, value);}
        }

        public byte[] ULimit
        {
            get {return _ULimit;}
            set{SetPropertyValue("ULimit", ref _ULimit, value);}
        }

        public byte[] THDLimit
        {
            get {return _THDLimit;}
            set{SetPropertyValue("THDLimit", ref _THDLimit, value);}
        }

        public byte CHLLimit
        {
            get {return _CHLLimit;}
            set{SetPropertyValue("CHLLimit", ref _CHLLimit, value);}
        }

        public byte TLimit
        {
            get {return _TLimit;}
            set{SetPropertyValue("TLimit", ref _TLimit, value);}
        }

        public byte SwitchNoLimit
        {
            get {return _SwitchNoLimit;}
            set{SetPropertyValue("SwitchNoLimit", ref _SwitchNoLimit, value);}
        }

        public byte TCF
        {
            get {return _TCF;}
            set{SetPropertyValue("TCF", ref _TCF, value);}
        }

        public byte ScanFreq
        {
            get {return _ScanFreq;}
            set{SetPropertyValue("ScanFreqv", ref _ScanFreq, value);}
        }

        public byte PWeight
        {
            get {return _PWeight;}
            set{SetPropertyValue("PWeight", ref _PWeight, value);}
        }

        public byte QWeight
        {
            get {return _QWeight;}
            set{SetPropertyValue("QWeight", ref _QWeight, value);}
        }

        public byte DeviceAddr
        {
            get {return _DeviceAddr;}
            set{SetPropertyValue("DeviceAddr", ref _DeviceAddr, value);}
        }

        public byte RemoteBdRate
        {
            get {return _RemoteBdRate;}
            set { SetPropertyValue("RemoteBdRate", ref _RemoteBdRate, value); }
        }

        public byte AvePQWindowLength
        {
            get { return _AvePQWindowLength; }
            set { SetPropertyValue("AvePQWindowLength", ref _AvePQWindowLength, value); }
        }

        /// <summary>
        /// This holds the checksum exactly as read. Changing other properties does not update it,
        /// so toByteArray writes back the stored value.
        /// </summary>
        public ushort ConfigCRC
        {
            get {return _ConfigCRC;}
            set{SetPropertyValue("Res3", ref _ConfigCRC, value);}
        }
        #endregion

        #region "Samotné implementace"
        
        public override ByteArray toByteArray()
        {
            // The base override always produces the 100-byte form.
            return toByteArray(false);
        }
        
        public ByteArray toByteArray(CIdentification devType)
        {
            // The lifted comparison is false for a null devType, which gives the 100-byte form.
            // deviceType 15 gives the 66-byte old form and 16 the new one.
            return toByteArray(devType?.deviceType < 16);
        }

        public ByteArray toByteArray(bool old)
        {
            // The buffer is sized for the target form and filled from offset 0. The write order
            // mirrors fromByteArray field by field, so a parse and write keep every offset.
            ByteArray dat = new ByteArray((ushort)(old ? 66 : 100));
            dat.counter = 0;
            dat.append_u8(RegMode);
            dat.append_u8(SwitchBlockDelay2);
            // Each RegPar entry must serialize to exactly five bytes, or all later offsets drift
            // from what fromByteArray expects.
            dat.append_ByteArray(RegPar[0].toByteArray());
            dat.append_ByteArray(RegPar[1].toByteArray());
            dat.append_u16_BE(MTP);
            dat.append_u8(SwitchBlockDelay);
            dat.append_u8(UIMode);
            dat.append_u8(CSRatio);
            dat.append_u8(Ck);
            dat.append_u8(Steps);
            dat.append_u8(QuickSteps);
            for (int i = 0, loopTo = 14 - 1; i <= loopTo; i++)
                dat.append_s16_BE(CLVal[i]);
            dat.append_u16_BE(FixedSteps);
            dat.append_u16_BE(FixedStepValue);
            dat.append_s8(LCosMargin);
            dat.append_u8(QuickControlSpeed);
            dat.append_u16_BE(AlarmSig);
            dat.append_u16_BE(AlarmAction);



            // The old form writes only THDLimit[0] and SwitchNoLimit here. FixedStepsFH, MTN,
            // Unom, the other limit bytes, CHLLimit, TLimit, TCF and ScanFreq are dropped.
            if (old)
            {
                dat.append_u8(THDLimit[0]);
                dat.append_u8(SwitchNoLimit);
            }
            else
            {
                dat.append_u8(FixedStepsFH);
                dat.append_u8(MTN);
                dat.append_u8(Unom);
                // The three limit arrays must be two bytes each for the total to reach 100.
                dat.append_ByteArray(THFLimit);
                dat.append_ByteArray(ULimit);
                dat.append_ByteArray(THDLimit);
                dat.append_u8(CHLLimit);
                dat.append_u8(TLimit);
                dat.append_u8(SwitchNoLimit);
                dat.append_u8(TCF);
                dat.append_u8(ScanFreq);
            }
            dat.append_u8(PWeight);
            dat.append_u8(QWeight);
            dat.append_u8(DeviceAddr);
            dat.append_u8(RemoteBdRate);
            // The newer form always includes the extension block, so a record parsed from 80 bytes
            // is written back as 100 bytes.
            if (!old)
            {
                dat.append_u8(AvePQWindowLength);
                dat.append_u8(Res0);

                dat.append_u8(RemoteControl);
                dat.append_ByteArray(ExtCosValue);
                dat.append_ByteArray(ExtCosValueRes);
                dat.append_s16_BE(OffsetCLVal[0]);
                dat.append_s16_BE(OffsetCLVal[1]);
                dat.append_u8(OffsetMode);
                dat.append_u8(RemoteControlTimeout);
                dat.append_ByteArray(OffsetRes);
            }

            dat.append_u16_BE(ConfigCRC);
            return dat;
        }

        public void ConToUni(UniversalConfigs uni)
        {
            
        }

        public void UniToCon(UniversalConfigs uni)
        {
            
        }

        /// <summary>
        /// GetCMD and SetCMD give this structure the code pair 0x16 and 0x17. HasPin returns true
        /// here, unlike NovClearOutCNT.
        /// </summary>
        public override byte GetCMD()
        {
            return 0x16;
        }

        public override byte SetCMD()
        {
            return 0x17; // return 23;
        }

        public override bool HasPin()
        {
            return true;
        }
        #endregion
    }
}
