/*
 * Decodes three fixed-layout, big-endian device records into public fields, one CMstructure
 * subclass per record, all marked non-persistent. Each fromByteArray calls
 * ByteArray.checkNullAndLength with its class's GetLength(), resets the read counter to zero and
 * then reads the fields in a fixed sequence, so the order of the read calls is the wire layout.
 * GetCMD, SetCMD and HasPin return per-class constants. Only NovPEESType builds an outgoing
 * payload, and it uses two fields that parsing never fills.
 */
using DevExpress.Xpo;
using System.Xml.Serialization;

namespace QUADETOR.Structures.Novar
{
    [NonPersistent]
    public class NovPstate : CMstructure
    {

        public byte State;
        public byte ManStateTime;
        public byte[] Con_SwitchDelay = new byte[18];
        public uint Con_ActualSwitchState;
        public uint Con_DesirableSwitchState;

        public uint[] OutputSwitchOFFTime = new uint[18];
        public byte[] BadStepsCount = new byte[18];
        /// <summary>
        /// XmlSerializer cannot handle a two-dimensional array, so this field is skipped and
        /// Con_SumValueSerializace carries its data as a jagged array instead.
        /// </summary>
        [XmlIgnore]
        public int[,] Con_SumValue = new int[6, 18];
        /// <summary>
        /// The getter returns a new 6×18 copy, so editing the returned rows does not change
        /// Con_SumValue. The setter copies back only indices 0..5 by 0..17. A null value, or one
        /// with fewer rows or shorter rows, throws.
        /// </summary>
        public int[][] Con_SumValueSerializace
        {
            get
            {
                int[][] tmp = new int[6][]
                {
                    new int[18],
                    new int[18],
                    new int[18],
                    new int[18],
                    new int[18],
                    new int[18]
                };
                for (int i = 0; i < 6; i++)
                {
                    for (int j = 0; j < 18; j++)
                    {
                        tmp[i][j] = Con_SumValue[i, j];
                    }
                }
                return tmp;
            }
            set
            {
                for (int i = 0; i < 6; i++)
                {
                    for (int j = 0; j < 18; j++)
                    {
                        Con_SumValue[i, j]= value[i][j];
                    }
                }
            }
        }
        public byte[] Con_SumCnt = new byte[18];
        public ulong AORtime;
        public float[] Reg_Time = new float[4];
        public ushort[] Start_Reg_Time = new ushort[4];
        public bool[] Start_Reg_Type = new bool[4];
        public uint[] LastRegState = new uint[3];
        public byte[] OverC = new byte[4];
        public byte[] currRange = new byte[3];
        public byte[] range = new byte[3];
        public ushort[] flags = new ushort[3];
        public uint Alarm;
        public ushort[] AlarmTime = new ushort[15];


        public NovPstate() { }
        public NovPstate(Session session) : base(session) { }
        /// <summary>
        /// Both ByteArray constructors parse at once, so a buffer that fails the length check stops
        /// construction.
        /// </summary>
        public NovPstate(ByteArray structure, Session session ) : base(session) { fromByteArray(structure); }
        public NovPstate(ByteArray structure) { fromByteArray(structure); }
        public static new ushort GetLength() => 667;

        public override void fromByteArray(ByteArray ba)
        {
            ByteArray.checkNullAndLength(ba, ClassInfo.FullName, GetLength());
            // Rewinding makes parsing start at byte 0 even if this ByteArray was read from before.
            ba.counter = 0;
            State = ba.read_u8();
            ManStateTime = ba.read_u8();

            for (int i = 0; i < 18; i++)
            {
                Con_SwitchDelay[i] = ba.read_u8();
            }
            Con_ActualSwitchState= ba.read_u32_BE();
            Con_DesirableSwitchState= ba.read_u32_BE();
            for (int i = 0; i < 18; i++)
            {
                OutputSwitchOFFTime[i] = ba.read_u32_BE();
            }

            for (int i = 0; i < 18; i++)
            {
                BadStepsCount[i] = ba.read_u8();
            }

            // On the wire the sums are grouped by output: for each of the 18 outputs come six
            // 32-bit values, stored as Con_SumValue[j, i]. For example, the 7th value in this
            // block lands in [0, 1] and the 8th in [1, 1].
            for (int i = 0; i < 18; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    Con_SumValue[j, i] = (int)ba.read_u32_BE();
                }
            }
            for (int i = 0; i < 18; i++)
            {
                Con_SumCnt[i] = ba.read_u8();
            }

            AORtime= ba.read_u64_BE();
            for (int i = 0; i < 4; i++)
            {
                Reg_Time[i] = ba.read_float_BE();
            }
            for (int i = 0; i < 4; i++)
            {
                Start_Reg_Time[i] = ba.read_u16_BE();
            }

            for (int i = 0; i < 4; i++)
            {
                // Only a byte equal to 1 gives true. 0, 2 or any other value gives false.
                Start_Reg_Type[i] = ba.read_u8() == 1;
            }
            for (int i = 0; i < 3; i++)
            {
                LastRegState[i] = ba.read_u32_BE();
            }
            for (int i = 0; i < 4; i++)
            {
                OverC[i] = ba.read_u8();
            }
            for (int i = 0; i < 3; i++)
            {
                currRange[i] = ba.read_u8();
            }
            for (int i = 0; i < 3; i++)
            {
                range[i] = ba.read_u8();
            }
            // Each flag is read from a single byte, so the upper byte of every ushort is zero
            // after parsing.
            for (int i = 0; i < 3; i++)
            {
                flags[i] = ba.read_u8();
            }
            Alarm = ba.read_u32_BE();
            for (int i = 0; i < 15; i++)
            {
                AlarmTime[i] = ba.read_u16_BE();
            }
        }

        /// <summary>
        /// No payload is written for this structure. Callers get a new ByteArray(0) built here.
        /// </summary>
        public override ByteArray toByteArray()
        {
            return new ByteArray(0);
        }

        public override byte GetCMD() { return 0x3E; }
        public override byte SetCMD() { return 0x00; }
        public override bool HasPin() { return false; }
    }


    [NonPersistent]
    public class NovPSType : CMstructure
    {

        public byte HWError;
        public uint Event;
        public uint ActRelayState;
        public uint ReqRelayState;
        public byte State;
        public uint AlarmSigActive;
        public uint AlarmActionActive;
        public uint BadSteps;

        public NovPSType() { }
        public NovPSType(Session session) : base(session) { }
        public NovPSType(ByteArray structure, Session session) : base(session) { fromByteArray(structure); }
        public NovPSType(ByteArray structure) { fromByteArray(structure); }
        public static new ushort GetLength() => 30;

        /// <summary>
        /// Fields are read in a fixed order that mixes single-byte and 32-bit big-endian values, so
        /// changing a field's width shifts every field after it.
        /// </summary>
        public override void fromByteArray(ByteArray ba)
        {
            ByteArray.checkNullAndLength(ba, ClassInfo.FullName, GetLength());
            ba.counter = 0;
            HWError = ba.read_u8();
            Event= ba.read_u32_BE();
            ActRelayState= ba.read_u32_BE();
            ReqRelayState= ba.read_u32_BE();
            State= ba.read_u8();
            AlarmSigActive= ba.read_u32_BE();
            AlarmActionActive= ba.read_u32_BE();
            BadSteps= ba.read_u32_BE();
        }

        public override ByteArray toByteArray()
        {
            return new ByteArray(0);
        }

        public override byte GetCMD() { return 0x3F; }
        public override byte SetCMD() { return 0x00; }
        public override bool HasPin() { return false; }
    }

    [NonPersistent]
    public class NovPEESType : CMstructure
    {
        public uint PrecisedSteps;
        public uint ManualStepValue;

        public uint[] OutputSwitchNo = new uint[18];
        public uint[] OutputSwitchOnTime = new uint[18];

        public uint ClearOutputsNo;
        public uint ClearOutputsTimes;

        public NovPEESType() { }
        public NovPEESType(Session session) : base(session) { }
        public NovPEESType(ByteArray structure, Session session) : base(session) { fromByteArray(structure); }
        public NovPEESType(ByteArray structure) { fromByteArray(structure); }
        public static new ushort GetLength() => 0x9C;


        /// <summary>
        /// The two arrays follow the two scalars one after the other: first all 18 OutputSwitchNo
        /// values, then all 18 OutputSwitchOnTime values.
        /// </summary>
        public override void fromByteArray(ByteArray ba)
        {
            ByteArray.checkNullAndLength(ba, ClassInfo.FullName, GetLength());
            ba.counter = 0;
            PrecisedSteps= ba.read_u32_BE();
            ManualStepValue= ba.read_u32_BE();
            for (int i = 0; i < 18; i++)
            {
                OutputSwitchNo[i] = ba.read_u32_BE();
            }
            for (int i = 0; i < 18; i++)
            {
                OutputSwitchOnTime[i] = ba.read_u32_BE();
            }
        }

        /// <summary>
        /// The outgoing payload is just ClearOutputsNo and then ClearOutputsTimes, 4 big-endian
        /// bytes each, 8 bytes in total. For example, ClearOutputsNo = 1 and ClearOutputsTimes = 0
        /// give 00 00 00 01 00 00 00 00. fromByteArray never sets these fields, so the caller must
        /// set them before sending.
        /// </summary>
        public override ByteArray toByteArray()
        {
            ByteArray retVal = new ByteArray(8);
            retVal.append_u32_BE(ClearOutputsNo);
            retVal.append_u32_BE(ClearOutputsTimes);
            return retVal;
        }

        public override byte GetCMD() { return 0x40; }
        public override byte SetCMD() { return 0x44; }
        /// <summary>
        /// This is the only structure here whose HasPin returns true and whose SetCMD is nonzero.
        /// </summary>
        public override bool HasPin() { return true; }
    }
}
