/*
 * Parses a 46-byte status record: error and power-off bytes, record counters, two timestamps,
 * device identification and an embedded 20-byte SmuArcConfig. fromByteArray reads the first 26
 * bytes itself and hands the rest to SmuArcConfig. toByteArray builds the 26-byte head and joins
 * it with ArcConfig's own bytes using the ByteArray + operator.
 */
using System;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMU
{
    public class SmuStatus : QuadetorStructure
    {
        // C
        byte _ErrCode;
        //PWOffs 1-
        byte _PWOffs;
        //MaxRecs 4
        UInt32 _MaxRecs;
        //CurRecNo 4
        Int32 _CurRecNo;
        //LastRecTime 5;
        DateTime _LastRecTime;
		//StartRecTime 5;
        DateTime _StartRecTime;
        //DeviceNo 2
        UInt16 _DeviceNo;
        //DeviceType 2
        UInt16 _DeviceType;
        //Soft Version
        UInt16 _SoftwareVersion;
        // ArcConfig
        SmuArcConfig _ArcConfig;

        public SmuStatus(ByteArray structure)
        {
            fromByteArray(structure);
        }

        #region implementace abstraktnich metod
        public override void fromByteArray(ByteArray structure)
        {
            // 46 is the 26 bytes of status fields plus the 20-byte SmuArcConfig block.
            ByteArray.checkNullAndLength(structure, "SmuStatus", 46);

            structure.counter = 0;

            ErrCode = structure.read_u8();
            PWOffs = structure.read_u8();
            MaxRecs = structure.read_u32_BE();
            // The unsigned word is cast to Int32, so values from 0x80000000 upward read as
            // negative; 0xFFFFFFFF gives -1, for example. The write side casts back, restoring the
            // same bits.
            CurRecNo = (Int32)structure.read_u32_BE();
            // C# evaluates arguments left to right, so the four packed bytes at 10–13 are read
            // before the byte at 14 that is passed as the second argument. StartRecTime uses bytes
            // 15–19 the same way.
            LastRecTime = QUADETORTime.packedTimeToDateTime(structure.read_ByteArray(4).bytes, structure.read_u8());
			StartRecTime = QUADETORTime.packedTimeToDateTime(structure.read_ByteArray(4).bytes, structure.read_u8());
            
            // DeviceNo is at 20–21, DeviceType at 22–23 and SoftwareVersion at 24–25, all
            // big-endian.
            DeviceNo = structure.read_u16_BE();
            DeviceType = structure.read_u16_BE();
            SoftwareVersion = structure.read_u16_BE();
            // SmuArcConfig resets the cursor of the slice it is given and reads its own 20-byte
            // layout from there.
            ArcConfig = new SmuArcConfig(structure.read_ByteArray(20));
        }
        #endregion

        public byte ErrCode
        {
            get { return _ErrCode; }
            set { SetPropertyValue<byte>("ErrCode", ref _ErrCode, value); }
        }
        public byte PWOffs
        {
            get { return _PWOffs; }
            set { SetPropertyValue<byte>("PWOffs", ref _PWOffs, value); }
        }
        public UInt32 MaxRecs
        {
            get { return _MaxRecs; }
            set { SetPropertyValue<UInt32>("MainMaxRecs", ref _MaxRecs, value); }
        }
        public Int32 CurRecNo
        {
            get { return _CurRecNo; }
            set { SetPropertyValue<Int32>("MainCurRecNo", ref _CurRecNo, value); }
        }
        public DateTime LastRecTime
        {
            get { return _LastRecTime; }
            set { SetPropertyValue<DateTime>("MainLastRecTime", ref _LastRecTime, value); }
        }
		public DateTime StartRecTime
        {
            get { return _StartRecTime; }
            set { SetPropertyValue<DateTime>("StartRecTime", ref _StartRecTime, value); }
        }
        public UInt16 DeviceNo
        {
            get { return _DeviceNo; }
            set { SetPropertyValue<UInt16>("DeviceNo", ref _DeviceNo, value); }
        }
        public UInt16 DeviceType
        {
            get { return _DeviceType; }
            set { SetPropertyValue<UInt16>("DeviceType", ref _DeviceType, value); }
        }
        public UInt16 SoftwareVersion
        {
            get { return _SoftwareVersion; }
            set { SetPropertyValue<UInt16>("SoftwareVersion", ref _SoftwareVersion, value); }
        }
        public SmuArcConfig ArcConfig
        {
            get { return _ArcConfig; }
            set { SetPropertyValue<SmuArcConfig>("ArcConfig", ref _ArcConfig, value); }
        }

        #region implementace abstraktnich metod
        public override ByteArray toByteArray()
        {
            // 26 = 1 + 1 + 4 + 4 + 5 + 5 + 2 + 2 + 2, matching the bytes fromByteArray reads
            // before the embedded config.
            ByteArray structure = new ByteArray(26);

            structure.counter = 0;
            structure.append_u8(ErrCode);
            structure.append_u8(PWOffs);
            structure.append_u32_BE(MaxRecs);
            structure.append_u32_BE((UInt32)CurRecNo);
            structure.append_ByteArray(QUADETORTime.dateTimeToPackedTime(LastRecTime, true));
            structure.append_ByteArray(QUADETORTime.dateTimeToPackedTime(StartRecTime, true));
            structure.append_u16_BE(DeviceNo);
            structure.append_u16_BE(DeviceType);
            structure.append_u16_BE(SoftwareVersion);

            // ArcConfig must be set, or this line throws. Its 20 bytes follow the head, giving the
            // 46-byte layout the reader expects.
            return (structure + ArcConfig.toByteArray());
        }
        #endregion
    }
}
