/*
 * Converts the SMP output configuration between a device frame and objects. The frame has a
 * 10-byte header of PulseOut and four rkWh values, then four 15-byte SmpOutputConfigUdalost
 * records per event. After those come one 11-byte SmpOutputConfigVystup per event, one
 * VzorecUdalosti byte per event and a 16-byte SmpInputConfig, with a TIOconfig added for
 * 0x19E-byte frames. The frame length chooses the event count, and each child parses a slice taken
 * at the parent's counter. toByteArray walks the same order, so each child's read and write orders
 * must agree.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using QUADETOR.Lib;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Frame length is 26 + 72 bytes per event: 4 events give 314 (GetLength), 5 give 386 and 6
    /// give 458. Each event costs 60 bytes of Udalost, 11 of Vystup and 1 of VzorecUdalosti.
    /// </summary>
    [NonPersistent]
    public class SmpOutputConfig : QuadetorStructure
    {


        private ushort _PulseOut;
        private ushort[] _rkWh;
        private SmpOutputConfigUdalost[][] _Udalost;
        private SmpOutputConfigVystup[] _Vystup;
        private byte[] _VzorecUdalosti;
        private SmpInputConfig _Input;

        new public static ushort GetLength()
        {
            return 314;
        }

        #region Constructors

        private SmpOutputConfig()
            : base()
        {
        }

        public SmpOutputConfig(Session session)
            : base(session)
        {
        }

        public SmpOutputConfig(ByteArray structure) 
            : this()
        {
            fromByteArray(structure);
        }

        public SmpOutputConfig(ByteArray structure, Session session)
            : base(session)
        {
            fromByteArray(structure);
        }
        #endregion

        #region Properties

        public ushort PulseOut
        {
            get
            {
                return _PulseOut;
            }
            set
            {
                SetPropertyValue<ushort>("PulseOut", ref _PulseOut, value);
            }
        }

        /// <summary>
        /// These arrays are rebuilt on every parse, and their sizes set the length that toByteArray
        /// writes.
        /// </summary>
        [NonPersistent]
        public ushort[] rkWh
        {
            get
            {
                return _rkWh;
            }
            set
            {
                SetPropertyValue<ushort[]>("rkWh", ref _rkWh, value);
            }
        }

        [NonPersistent]
        public SmpOutputConfigUdalost[][] Udalost
        {
            get
            {
                return _Udalost;
            }
            set
            {
                SetPropertyValue<SmpOutputConfigUdalost[][]>("Udalost", ref _Udalost, value);
            }
        }

        [NonPersistent]
        public SmpOutputConfigVystup[] Vystup
        {
            get
            {
                return _Vystup;
            }
            set
            {
                SetPropertyValue<SmpOutputConfigVystup[]>("Vystup", ref _Vystup, value);
            }
        }

        /// <summary>
        /// One byte per event; written back as is, so its length adds directly to the output frame.
        /// </summary>
        public byte[] VzorecUdalosti
        {
            get
            {
                return _VzorecUdalosti;
            }
            set
            {
                SetPropertyValue<byte[]>("VzorecUdalosti", ref _VzorecUdalosti, value);
            }
        }

        [NonPersistent]
        public SmpInputConfig Input
        {
            get
            {
                return _Input;
            }
            set
            {
                SetPropertyValue<SmpInputConfig>("Input", ref _Input, value);
            }
        }

        /// <summary>
        /// Set only when a 0x19E-byte frame is parsed; toByteArray appends it whenever it is not
        /// null.
        /// </summary>
        public TIOconfig IOA { get; set; }

        #endregion



        /// <summary>
        /// Has no length check of its own. A 3-byte frame is treated as an empty config and leaves
        /// every field null, 386 and 458 select 5 and 6 events, and any other length is parsed as 4
        /// events.
        /// </summary>
        public override void fromByteArray(ByteArray structure)
        {
            if (structure.bytes.Length == 3)// null configs are allowed in some cases(e.g. update of 3P1 stream)
                return;
            byte Events = 4;
            if (structure.bytes.Length == 386)
                Events = 5;
            if (structure.bytes.Length == 458)
                Events = 6;
            // Resets the counter so the sequential reads below start at offset 0.
            structure.counter = 0;
            
            PulseOut = structure.read_u16_BE();
            // Array initializer elements are evaluated in order, so rkWh[0] to rkWh[3] take the
            // next four u16 values.
            rkWh = new ushort[] { structure.read_u16_BE(), structure.read_u16_BE(), structure.read_u16_BE(), structure.read_u16_BE() };
            Udalost = new SmpOutputConfigUdalost[Events][];
            for (int x = 0; x < Events; x++)
            {
                // Each event row always holds four Udalost records of 15 bytes.
                Udalost[x] = new SmpOutputConfigUdalost[4];
                for (int y = 0; y < 4; y++)
                    Udalost[x][y] = new SmpOutputConfigUdalost(structure.read_ByteArray(15));
            }

            // Vystup records follow all Udalost records rather than being interleaved per event.
            Vystup = new SmpOutputConfigVystup[Events];
            for (byte i = 0; i < Events; i++)
                Vystup[i] = new SmpOutputConfigVystup(structure.read_ByteArray(11));

            VzorecUdalosti = structure.read_ByteArray(Events).bytes;
            // Input occupies the 16 bytes after VzorecUdalosti, and SmpInputConfig parses its own
            // slice.
            Input = new SmpInputConfig(structure.read_ByteArray(16));
            // TIOconfig reads from this same ByteArray, continuing at the counter left after
            // Input, and takes 28 more bytes.
            if (structure.bytes.Length == 0x19E)
                IOA = new TIOconfig(structure);
        }

        /// <summary>
        /// The length is not fixed. It follows the array sizes, and null Udalost or Vystup entries
        /// contribute no bytes, so a round trip reproduces the input length only when all entries
        /// are present. A config read from the 3-byte null frame is written back as that frame.
        /// </summary>
        public override ByteArray toByteArray()
        {
            // rkWh is null when no frame body was parsed, as after the 3-byte frame or a
            // constructor without data, and then a 3-byte ByteArray is returned. Once rkWh is set,
            // Udalost, Vystup, VzorecUdalosti and Input are used without null checks, so all of
            // them must be set as well.
            if (rkWh == null)
                return new ByteArray(3);
            // Starts with the 10-byte header; each += below appends a child's bytes.
            ByteArray retVal = new ByteArray(10);
            retVal.counter = 0;
            retVal.append_u16_BE(PulseOut);
            retVal.append_u16_BE(rkWh[0]);
            retVal.append_u16_BE(rkWh[1]);
            retVal.append_u16_BE(rkWh[2]);
            retVal.append_u16_BE(rkWh[3]);
            // A complete 4-event config writes 10 + 240 + 44 + 4 + 16 = 314 bytes.
            for (int x = 0; x < Udalost.Length; x++)
            {
                for (int y = 0; y < 4; y++)
                    if (Udalost[x][y] != null)
                        retVal += Udalost[x][y].toByteArray();
            }
            for (int x = 0; x < Vystup.Length; x++)
            {
                if (Vystup[x] != null)
                    retVal += Vystup[x].toByteArray();
            }
            retVal += new ByteArray(VzorecUdalosti);
            retVal += Input.toByteArray();
            if (IOA != null)
                retVal += IOA.toByteArray();

            return retVal;
        }
    }



    #region Udalosti
    /// <summary>
    /// One 15-byte event record: Druh u8, fMez and Hysteresis as floats, DelayTime u32, then
    /// ZmenaStavuCfg and UdalostCfg u8.
    /// </summary>
    [NonPersistent]
    public class SmpOutputConfigUdalost : QuadetorStructure
    {
        private byte _Druh;
        private float _fMez;
        private float _Hysteresis;
        private uint _DelayTime;
        private byte _ZmenaStavuCfg;
        private byte _UdalostCfg;

        public SmpOutputConfigUdalost(Session session) : base(session) { }
        public SmpOutputConfigUdalost() : base() { }

        public SmpOutputConfigUdalost(ByteArray structure)  
        {
            fromByteArray(structure);
        }

        public SmpOutputConfigUdalost(ByteArray structure, Session session) : base(session) 
        {
            fromByteArray(structure);
        }

        public override void fromByteArray(ByteArray structure)
        {
            // Reads from offset 0 of the 15-byte slice the parent passes; this parser does not
            // check the length.
            structure.counter = 0;
            Druh = structure.read_u8();
            // OsetriFloat is applied here and again in the setter, and the stored value is the
            // setter's result.
            fMez = QUADETORConvert.OsetriFloat(structure.read_float_BE());
            Hysteresis = QUADETORConvert.OsetriFloat(structure.read_float_BE());
            DelayTime = structure.read_u32_BE();
            ZmenaStavuCfg = structure.read_u8();
            UdalostCfg = structure.read_u8();
        }

        #region Properties
        public byte Druh
        {
            get
            {
                return _Druh;
            }
            set
            {
                SetPropertyValue<byte>("Druh", ref _Druh, value);
            }
        }

        public float fMez
        {
            get
            {
                return _fMez;
            }
            set
            {
                // Assigns the field directly instead of through SetPropertyValue, unlike the
                // integer setters.
                _fMez = QUADETORConvert.OsetriFloat(value);
            }
        }

        public float Hysteresis
        {
            get
            {
                return _Hysteresis;
            }
            set
            {
                _Hysteresis = QUADETORConvert.OsetriFloat(value);
            }
        }

        public uint DelayTime
        {
            get
            {
                return _DelayTime;
            }
            set
            {
                SetPropertyValue<uint>("DelayTime", ref _DelayTime, value);
            }
        }

        public byte ZmenaStavuCfg
        {
            get
            {
                return _ZmenaStavuCfg;
            }
            set
            {
                SetPropertyValue<byte>("ZmenaStavuCfg", ref _ZmenaStavuCfg, value);
            }
        }

        public byte UdalostCfg
        {
            get
            {
                return _UdalostCfg;
            }
            set
            {
                SetPropertyValue<byte>("UdalostCfg", ref _UdalostCfg, value);
            }
        }
        #endregion

        /// <summary>
        /// Writes in the order fromByteArray reads: 1 + 4 + 4 + 4 + 1 + 1 = 15 bytes.
        /// </summary>
        public override ByteArray toByteArray()
        {
            ByteArray retVal = new ByteArray(15);

            retVal.counter = 0;

            retVal.append_u8(Druh);
            retVal.append_float_BE(fMez);
            retVal.append_float_BE(Hysteresis);
            retVal.append_u32_BE(DelayTime);
            retVal.append_u8(ZmenaStavuCfg);
            retVal.append_u8(UdalostCfg);
            return retVal;
        }

    }
    #endregion
    #region Vystupy
    /// <summary>
    /// One 11-byte output record: Pulzni_T and Pulzni_Strida u8, Slope_Time and Slope_Counter u32,
    /// then Druh u8.
    /// </summary>
    [NonPersistent]
    public class SmpOutputConfigVystup : QuadetorStructure
    {
        private byte _Pulzni_T;
        private byte _Pulzni_Strida;
        private uint _Slope_Time;
        private uint _Slope_Counter;
        private byte _Druh;

        public SmpOutputConfigVystup(Session session) : base(session) { }
        public SmpOutputConfigVystup() : base() { }

        public SmpOutputConfigVystup(ByteArray structure) : this()
        {
            fromByteArray(structure);
        }

        public SmpOutputConfigVystup(ByteArray structure, Session session) : base(session) 
        {
            fromByteArray(structure);
        }

        public override void fromByteArray(ByteArray structure)
        {
            // Checks the slice against the 11-byte length before reading.
            ByteArray.checkNullAndLength(structure, "SmpOutputConfigVystup", 11);
            structure.counter = 0;
            Pulzni_T = structure.read_u8();
            Pulzni_Strida = structure.read_u8();
            Slope_Time = structure.read_u32_BE();
            Slope_Counter = structure.read_u32_BE();
            Druh = structure.read_u8();
        }

        #region Properties
        public byte Pulzni_T
        {
            get
            {
                return _Pulzni_T;
            }
            set
            {
                SetPropertyValue<byte>("Pulzni_T", ref _Pulzni_T, value);
            }
        }

        public byte Pulzni_Strida
        {
            get
            {
                return _Pulzni_Strida;
            }
            set
            {
                SetPropertyValue<byte>("Pulzni_Strida", ref _Pulzni_Strida, value);
            }
        }

        public uint Slope_Time
        {
            get
            {
                return _Slope_Time;
            }
            set
            {
                SetPropertyValue<uint>("Slope_Time", ref _Slope_Time, value);
            }
        }

        public uint Slope_Counter
        {
            get
            {
                return _Slope_Counter;
            }
            set
            {
                SetPropertyValue<uint>("Slope_Counter", ref _Slope_Counter, value);
            }
        }

        public byte Druh
        {
            get
            {
                return _Druh;
            }
            set
            {
                SetPropertyValue<byte>("Druh", ref _Druh, value);
            }
        }
        #endregion

        /// <summary>
        /// Writes in the same order fromByteArray reads, 11 bytes in all.
        /// </summary>
        public override ByteArray toByteArray()
        {
            ByteArray retVal = new ByteArray(11);

            retVal.counter = 0;

            retVal.append_u8(Pulzni_T);
            retVal.append_u8(Pulzni_Strida);
            retVal.append_u32_BE(Slope_Time);
            retVal.append_u32_BE(Slope_Counter);
            retVal.append_u8(Druh);

            return retVal;
        }
    }
    #endregion


}
