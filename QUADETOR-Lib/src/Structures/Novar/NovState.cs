/*
 * Parses a big-endian device status frame of 35, 60 or 135 bytes into raw fields, turns those raw
 * codes into physical values through scale factors and lookup curves, and writes the long layout
 * back out. fromByteArray reads fields in wire order. Assigning MTP and MTN sets the current and
 * voltage factors kI and kU as a side effect. The optional 75-byte tail becomes three NovarPhase
 * objects that get copies of those factors. The read-only C-suffixed and Harm properties convert
 * raw codes on each read and report missing readings as NaN or negative infinity, while
 * toByteArray and toByteArayPhases mirror the parse, so field order in both must stay in step.
 */
using QUADETOR.Structures;
using QUADETOR.Types;
using System;
using DevExpress.Xpo;
using QUADETOR.DataAccess;

namespace QUADETOR.Structures.Novar
{
    /// <summary>
    /// Raw fields keep the device's encoded values, and every scaled property multiplies them by kI
    /// or kU. Those two factors are not persisted and are recomputed only when MTP or MTN is
    /// assigned.
    /// </summary>
    [NonPersistent]
    public class NovState:CMstructure
    {
        #region Attributes
        byte _confChange;
        ushort _MTP;
        /// <summary>
        /// Current factor per raw unit, set only by the MTP setter and copied into each NovarPhase.
        /// </summary>
        [NonPersistent]
        float kI;
        byte _Fr;
        ushort _I;
        ushort _I50;
        short _Ir;
        short _Ii;
        short _Fi;
        byte _Kos;
        byte[] _THD;
        byte[] _Har;
        ushort _U;
        ushort _U50;
        byte _CHL;
        short _DeltaIi;
        byte _T;
        byte _Input;
        byte _MTN;
        /// <summary>
        /// Voltage factor per raw unit, set only by the MTN setter and copied into each NovarPhase.
        /// </summary>
        [NonPersistent]
        float kU;
        byte _Unom;
        ushort _ActRelayState;
        byte _RegState;
        byte _StateLEDs;
        byte _RegTime;
        #endregion
        #region Constructors

        /// <summary>
        /// Leaves every raw field at its default, so kI and kU stay zero and all scaled values read
        /// 0 until MTP and MTN are assigned.
        /// </summary>
        public NovState():base()
        { }

        /// <summary>
        /// Parses at once; phase objects created during parsing are bound to this object's Session.
        /// </summary>
        public NovState(ByteArray structure, Session session):base(session)
        {
            fromByteArray(structure);
        }

        public NovState(Session session) : base(session)
        { }


        public NovState(ByteArray structure):base()
        {
            fromByteArray(structure);
        }

        #endregion
        #region Serialization

        public override void fromByteArray(ByteArray structure)
        {
            // Only 35-, 60- and 135-byte frames are handled. The 35-byte layout has no voltage,
            // frequency, temperature or several harmonics, 60 bytes is the full single-block
            // layout, and 135 adds a 75-byte per-phase block.
            ByteArray.checkNullAndLength(structure, "NovState", 35, 60, 135);
            // Reading starts at the front even if the caller's ByteArray was read before.
            structure.counter = 0;
            bool isM5000 = structure.bytes.Length == 35;
            // Skips a 6-byte header; toByteArray writes zeros there.
            structure.counter += 6;
            // Assigning MTP runs its setter, which sets kI before any phase objects are built.
            MTP = structure.read_u16_BE();
            Fr = structure.read_u8();
            // The 35-byte frame still has a byte at this offset, so it is read to keep later
            // offsets aligned and then replaced by 255, which frC reports as NaN.
            if (isM5000) Fr = 255;
            I = structure.read_u16_BE();
            I50 = structure.read_u16_BE();
            Ir = structure.read_s16_BE();
            Ii = structure.read_s16_BE();
            Fi = structure.read_s16_BE();
            Kos = structure.read_u8();
            if (isM5000)
            {
                // Only the current THD byte is present; index 0 gets the 255 fill value.
                THD = new byte[2]; THD[0] = 255; THD[1] = structure.read_u8();
                // Har is rebuilt in the 18-byte long layout, with voltage harmonics 3 to 19 in
                // slots 0-8 and current harmonics 3 to 19 in slots 9-17, all preset to 255 so
                // absent orders decode to NaN.
                Har = new byte[18];
                for (int i = 0; i < 18; i++) Har[i] = 255;
                // The six bytes land on current harmonics 3, 5, 7, 11, 13 and 17; the slots for 9,
                // 15 and 19 (Har[12], Har[15], Har[17]) keep 255.
                var harI = structure.read_ByteArray(6).bytes;
                Har[9] = harI[0]; Har[10] = harI[1]; Har[11] = harI[2];
                Har[13] = harI[3]; Har[14] = harI[4];
                Har[16] = harI[5];
                // Fill values that the converters treat as missing: 0xFFFF gives NaN voltages,
                // 0xFF gives negative infinity for CHL and 127 gives NaN temperature; DeltaIi and
                // Input become 0.
                U = 0xFFFF;
                U50 = 0xFFFF;
                CHL = 0xFF;
                DeltaIi = 0;
                T = 127;
                Input = 0;
            }
            else
            {
                THD = structure.read_ByteArray(2).bytes;
                Har = structure.read_ByteArray(18).bytes;
                U = structure.read_u16_BE();
                U50 = structure.read_u16_BE();
                CHL = structure.read_u8();
                DeltaIi = structure.read_s16_BE();
                T = structure.read_u8();
                Input = structure.read_u8();
            }
            // Skips one byte that toByteArray writes as 0.
            structure.counter += 1;
            if (isM5000)
            {
                // MTN 0xFF falls in the above-140 branch of its setter, so kU becomes 0.1.
                MTN = 0xff;
                Unom = 0xFF;
            }
            else
            {
                MTN = structure.read_u8();
                Unom = structure.read_u8();
            }
            // Both layouts share this tail: relay bits, two skipped bytes, then regulator state,
            // LEDs and time.
            ActRelayState = structure.read_u16_BE();
            structure.counter += 2;
            RegState = structure.read_u8();
            StateLEDs = structure.read_u8();
            RegTime = structure.read_u8();
            // The 35-byte frame ends at RegTime, so confChange is 0 there.
            confChange = isM5000 ? (byte)0 : structure.read_u8();
            // The phase block is read last, after MTP and MTN, so the factors handed to each
            // NovarPhase are already final.
            if (structure.bytes.Length == 135)
                FromByteArayPhases(structure);
        }

        /// <summary>
        /// After a load, copies the current kU and kI into whichever phases exist so per-phase
        /// conversions match this object's scale, since phases otherwise get the factors only at
        /// construction.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            if (Phase1 != null) { Phase1.kU = kU; Phase1.kI = kI; }
            if (Phase2 != null) { Phase2.kU = kU; Phase2.kI = kI; }
            if (Phase3 != null) { Phase3.kU = kU; Phase3.kI = kI; }
        }

        private void FromByteArayPhases(ByteArray ba)
        {
            Phase1 = new NovarPhase(Session, kI, kU);
            Phase2 = new NovarPhase(Session, kI, kU);
            Phase3 = new NovarPhase(Session, kI, kU);
            Phase1.I = ba.read_u16_BE(); Phase2.I = ba.read_u16_BE(); Phase3.I = ba.read_u16_BE();
            Phase1.I50 = ba.read_u16_BE(); Phase2.I50 = ba.read_u16_BE(); Phase3.I50 = ba.read_u16_BE();
            Phase1.Ir = ba.read_s16_BE(); Phase2.Ir = ba.read_s16_BE(); Phase3.Ir = ba.read_s16_BE();
            Phase1.Ii = ba.read_s16_BE(); Phase2.Ii = ba.read_s16_BE(); Phase3.Ii = ba.read_s16_BE();
            Phase1.Fi = ba.read_s16_BE(); Phase2.Fi = ba.read_s16_BE(); Phase3.Fi = ba.read_s16_BE();
            // Kos is read as signed here, unlike the unsigned Kos of the main block.
            Phase1.Kos = ba.read_s8(); Phase2.Kos = ba.read_s8(); Phase3.Kos = ba.read_s8();
            Phase1.THDI = ba.read_u8(); Phase2.THDI = ba.read_u8(); Phase3.THDI = ba.read_u8();
            Phase1.HarI = ba.read_Bytes(9); Phase2.HarI = ba.read_Bytes(9); Phase3.HarI = ba.read_Bytes(9);
            Phase1.U = ba.read_u16_BE(); Phase2.U = ba.read_u16_BE(); Phase3.U = ba.read_u16_BE();
            Phase1.U50 = ba.read_u16_BE(); Phase2.U50 = ba.read_u16_BE(); Phase3.U50 = ba.read_u16_BE();
        }
        #endregion
        #region Properties

        //RAW Hodnoty atributu
        
        [NonPersistent]
        public byte confChange { get { return _confChange; } set { _confChange = value; } }
        /// <summary>
        /// kI from MTP: 0xFFFF gives 0.00025; with bit 15 clear it is MTP*5*0.00025, with bit 15
        /// set the low 15 bits times 0.00025. Example: MTP 100 gives 0.125, so I = 400 reads as 50
        /// A; MTP 0x8064 gives 0.025.
        /// </summary>
        public ushort MTP { get { return _MTP; } set { SetPropertyValue("MTP", ref _MTP, value); if (_MTP == 0xFFFF) { kI = 0.00025f; } else if ((_MTP & 32768) == 0) { kI =(((float)_MTP) * 5f) * 0.00025f; } else { kI =((float)(_MTP & 32767)) * 0.00025f; } } }
        public byte Fr { get { return _Fr; } set { SetPropertyValue("Fr", ref _Fr, value); } }
        public ushort I { get { return _I; } set { SetPropertyValue("I", ref _I, value); } }
        public ushort I50 { get { return _I50; } set { SetPropertyValue("I50", ref _I50, value); } }
        public byte Kos { get { return _Kos; } set { SetPropertyValue("Kos", ref _Kos, value); } }
        public byte[] THD { get { return _THD; } set { SetPropertyValue("THD", ref _THD, value); } }
        public short Ir { get { return _Ir; } set { SetPropertyValue("Ir", ref _Ir, value); } }
        public short Ii { get { return _Ii; } set { SetPropertyValue("Ii", ref _Ii, value); } }
        public short Fi { get { return _Fi; } set { SetPropertyValue("Fi", ref _Fi, value); } }
        public byte[] Har { get { return _Har; } set { SetPropertyValue("Har", ref _Har, value); } }
        /// <summary>
        /// U through Unom assign the field directly without SetPropertyValue, so no change
        /// notification is raised for them.
        /// </summary>
        public ushort U { get { return _U; } set { _U = value; } }
        public ushort U50 { get { return _U50; } set { _U50 = value; } }
        public byte CHL { get { return _CHL; } set { _CHL = value; } }
        public short DeltaIi { get { return _DeltaIi; } set { _DeltaIi = value; } }
        public byte T { get { return _T; } set { _T = value; } }
        public byte Input { get { return _Input; } set { _Input = value; } }
        /// <summary>
        /// kU from MTN: 0 or above 140 gives 0.1; 1 to 100 gives MTN*10*0.1, which is MTN itself;
        /// 101 to 140 gives (MTN*100-9000)*0.1. Example: MTN 110 gives 200, so U = 2 reads 400 V.
        /// </summary>
        public byte MTN { get { return _MTN; } set { _MTN = value; if (_MTN == 0 || _MTN > 140) { kU = 0.1f; } else if (_MTN <= 100) { kU = ((float)_MTN * 10f) * 0.1f; } else { kU = ((float)(_MTN * 100 - 9000)) * 0.1f; } } }  
        public byte Unom { get { return _Unom; } set { _Unom = value; } }
        public ushort ActRelayState { get { return _ActRelayState; } set { SetPropertyValue("ActrelayState", ref _ActRelayState, value); } }
        public byte RegState { get { return _RegState; } set { SetPropertyValue("RegState", ref _RegState, value); } }
        public byte StateLEDs { get { return _StateLEDs; } set { SetPropertyValue("StateLEDs", ref _StateLEDs, value); } }
        public byte RegTime { get { return _RegTime; } set { SetPropertyValue("RegTime", ref _RegTime, value); } }

        //Pomocné vlastnosti pro jednotlivé fáze
        [QuantityDescript("1", "", null, null, true)]
        public NovarPhase Phase1 { get; set; }
        /// <summary>
        /// Phase1 to Phase3 stay null unless a 135-byte frame was parsed or toByteArayPhases
        /// created empty ones.
        /// </summary>
        [QuantityDescript("2", "", null, null, true)]
        public NovarPhase Phase2 { get; set; }
        [QuantityDescript("3", "", null, null, true)]
        public NovarPhase Phase3 { get; set; }

        //Relativní hodnoty atributu
        [QuantityDescript("U", "V", "U")]
        public float uC => U == 65535 ? Single.NaN : U * kU;

        /// <summary>
        /// Raw 65535 means no reading: voltages then give NaN, while currents, angles and powers
        /// give negative infinity.
        /// </summary>
        [QuantityDescript("Ufh", "V", "U")]
        public float u50C => U50 == 65535 ? Single.NaN : U50 * kU;

        [QuantityDescript("I", "A", "I")]
        public float iC => I == 65535 ? Single.NegativeInfinity : I * kI;

        [QuantityDescript("Ifh", "A", "I")]
        public float i50C => I50 == 65535 ? Single.NegativeInfinity : I50 * kI;
        /// <summary>
        /// Signed current components use 32767 as their no-reading code.
        /// </summary>
        public float iRC => Ir == 32767 ? Single.NegativeInfinity : Ir * kI;
        public float iIC => Ii == 32767 ? Single.NegativeInfinity : Ii * kI;

        /// <summary>
        /// Fi is returned in raw units with no scaling.
        /// </summary>
        [QuantityDescript("φI", "°", "I")]
        public float fiC => Fi == 32767 ? Single.NegativeInfinity : Fi;


        /// <summary>
        /// THD[1] holds the current THD byte and THD[0] the voltage one; a null or short array
        /// gives NaN.
        /// </summary>
        [QuantityDescript("ThdI", "%(THD)", "THDI")]
        public float ThdIC => THD == null || THD.Length < 2 ? Single.NaN : THD[1].calculateTHD();

        [QuantityDescript("ThdU", "%(THD)", "THDU")]
        public float ThdUC => THD == null || THD.Length < 1 ? Single.NaN : THD[0].calculateTHD();

        [QuantityDescript("f", "Hz", "Other")]
        public float frC => CalculateFr(Fr);

        [QuantityDescript("CHL", "%", "Other")]
        public float chlC => CalculateCHL(CHL);
        
        /// <summary>
        /// DeltaIi is scaled with the same current factor as I.
        /// </summary>
        public float deltaIC => DeltaIi == 32767 ? Single.NegativeInfinity : DeltaIi * kI;


        [QuantityDescript("Temp", "°C", "Other")]
        public float TC => CalculateT(T);

        /// <summary>
        /// With all three phases present the per-phase active powers are summed; otherwise the
        /// single U50 and Ir values are multiplied by 3. Example: U50 230, Ir 400, kU 1, kI 0.125
        /// gives 230*50*3 = 34500 W. A phase reading negative infinity makes the sum negative
        /// infinity.
        /// </summary>
        [QuantityDescript("3Pfh", "W", "Pfh")]
        public float Pfh3PC => (Phase1 != null && Phase2 != null && Phase3 != null) ? Phase1.PfhC + Phase2.PfhC + Phase3.PfhC : (Ir == 32767 || U50 == 65535) ? Single.NegativeInfinity : U50 * Ir * kU * kI * 3;

        /// <summary>
        /// Qfh3PC, Sfh3PC and S3PC follow the same rule with Ii, I50 and I, the last pairing with U
        /// rather than U50.
        /// </summary>
        [QuantityDescript("3Qfh", "var", "Qfh")]
        public float Qfh3PC => (Phase1 != null && Phase2 != null && Phase3 != null) ? Phase1.QfhC + Phase2.QfhC + Phase3.QfhC : (Ii == 32767 || U50 == 65535) ? Single.NegativeInfinity : U50 * Ii * kU * kI * 3;

        [QuantityDescript("3Sfh", "VA", "Sfh")]
        public float Sfh3PC => (Phase1 != null && Phase2 != null && Phase3 != null) ? Phase1.SfhC + Phase2.SfhC + Phase3.SfhC : (I50 == 65535 || U50 == 65535) ? Single.NegativeInfinity : U50 * I50 * kU * kI * 3;

        [QuantityDescript("3S", "VA", "S")]
        public float S3PC => (Phase1 != null && Phase2 != null && Phase3 != null) ? Phase1.SC + Phase2.SC + Phase3.SC : (I == 65535 || U == 65535) ? Single.NegativeInfinity : U * I * kU * kI * 3;
        
        /// <summary>
        /// Built from the three-phase active and reactive values, so it inherits their choice
        /// between phase sums and the fallback.
        /// </summary>
        [QuantityDescript("3Cos φ", "(COS)", "Cos φ")]
        public CosVal CosFi => new CosVal(Pfh3PC, Qfh3PC);

        /// <summary>
        /// O1 to O14 map to bits 0 to 13 of ActRelayState; bits 14 and 15 are not exposed.
        /// </summary>
        [QuantityDescript("O1", "IO", "Output State")]
        public bool relayState1 => (ActRelayState & 1) > 0;
        [QuantityDescript("O2", "IO", "Output State")]
        public bool relayState2 => (ActRelayState & 2) > 0;
        [QuantityDescript("O3", "IO", "Output State")]
        public bool relayState3 => (ActRelayState & 4) > 0;
        [QuantityDescript("O4", "IO", "Output State")]
        public bool relayState4 => (ActRelayState & 8) > 0;
        [QuantityDescript("O5", "IO", "Output State")]
        public bool relayState5 => (ActRelayState & 16) > 0;
        [QuantityDescript("O6", "IO", "Output State")]
        public bool relayState6 => (ActRelayState & 32) > 0;
        [QuantityDescript("O7", "IO", "Output State")]
        public bool relayState7 => (ActRelayState & 64) > 0;
        [QuantityDescript("O8", "IO", "Output State")]
        public bool relayState8 => (ActRelayState & 128) > 0;
        [QuantityDescript("O9", "IO", "Output State")]
        public bool relayState9 => (ActRelayState & 256) > 0;
        [QuantityDescript("O10", "IO", "Output State")]
        public bool relayState10 => (ActRelayState & 512) > 0;
        [QuantityDescript("O11", "IO", "Output State")]
        public bool relayState11 => (ActRelayState & 1024) > 0;
        [QuantityDescript("O12", "IO", "Output State")]
        public bool relayState12 => (ActRelayState & 2048) > 0;
        [QuantityDescript("O13", "IO", "Output State")]
        public bool relayState13 => (ActRelayState & 4096) > 0;
        [QuantityDescript("O14", "IO", "Output State")]
        public bool relayState14 => (ActRelayState & 8192) > 0;

        /// <summary>
        /// Current harmonics read Har[9] to Har[17] for orders 3 to 19; the voltage harmonics below
        /// read Har[0] to Har[8].
        /// </summary>
        [QuantityDescript("Ih,3", "%", "Harmonics", "Ih")]
        public float HarmI3 => CalculateHarm(9);
        [QuantityDescript("Ih,5", "%", "Harmonics", "Ih")]
        public float HarmI5 => CalculateHarm(10);
        [QuantityDescript("Ih,7", "%", "Harmonics", "Ih")]
        public float HarmI7 => CalculateHarm(11);
        [QuantityDescript("Ih,9", "%", "Harmonics", "Ih")]
        public float HarmI9 => CalculateHarm(12);
        [QuantityDescript("Ih,11", "%", "Harmonics", "Ih")]
        public float HarmI11 => CalculateHarm(13);
        [QuantityDescript("Ih,13", "%", "Harmonics", "Ih")]
        public float HarmI13 => CalculateHarm(14);
        [QuantityDescript("Ih,15", "%", "Harmonics", "Ih")]
        public float HarmI15 => CalculateHarm(15);
        [QuantityDescript("Ih,17", "%", "Harmonics", "Ih")]
        public float HarmI17 => CalculateHarm(16);
        [QuantityDescript("Ih,19", "%", "Harmonics", "Ih")]
        public float HarmI19 => CalculateHarm(17);


        [QuantityDescript("Uh,3", "%", "Harmonics", "Uh")]
        public float HarmU3 => CalculateHarm(0);
        [QuantityDescript("Uh,5", "%", "Harmonics", "Uh")]
        public float HarmU5 => CalculateHarm(1);
        [QuantityDescript("Uh,7", "%", "Harmonics", "Uh")]
        public float HarmU7 => CalculateHarm(2);
        [QuantityDescript("Uh,9", "%", "Harmonics", "Uh")]
        public float HarmU9 => CalculateHarm(3);
        [QuantityDescript("Uh,11", "%", "Harmonics", "Uh")]
        public float HarmU11 => CalculateHarm(4);
        [QuantityDescript("Uh,13", "%", "Harmonics", "Uh")]
        public float HarmU13 => CalculateHarm(5);
        [QuantityDescript("Uh,15", "%", "Harmonics", "Uh")]
        public float HarmU15 => CalculateHarm(6);
        [QuantityDescript("Uh,17", "%", "Harmonics", "Uh")]
        public float HarmU17 => CalculateHarm(7);
        [QuantityDescript("Uh,19", "%", "Harmonics", "Uh")]
        public float HarmU19 => CalculateHarm(8);

        /// <summary>
        /// Checks in priority order: 0 and 1 give TEST; otherwise bit 6 (U=0) beats bit 7 (I=0),
        /// which beats bit 4 or value 3 (P=0), then bit 5 or value 5 (C=0). Example: 0xC0 gives
        /// U=0. Values 2 and 4 give AP and AC, 6 gives null, and anything else, including 15, gives
        /// Standby.
        /// </summary>
        public string RegStateC
        {
            get
            {
                switch (RegState)
                {
                    case 0:
                    case 1: return "TEST";
                    default:
                        if ((RegState & 64) == 64) return "U=0";
                        if ((RegState & 128) == 128) return "I=0";
                        if ((RegState == 3) || ((RegState & 16) == 16)) return "P=0";
                        if ((RegState == 5) || ((RegState & 32) == 32)) return "C=0";
                        if (RegState == 2) return "AP";
                        if (RegState == 4) return "AC";
                        if (RegState == 6) return null;
                        return "Standby";
                }
            }
        }

        /// <summary>
        /// True when the low four bits are all set, as in 15 or 0x4F; higher bits are ignored.
        /// </summary>
        public bool ManualState => (RegState & 0xf) == 0xf;
        #endregion
        #region Methods

        /// <summary>
        /// Takes a harmonic order and maps it to a Har index as order/2 - 1, so order 3 reads
        /// Har[0] and order 19 reads Har[8]; an index past the array gives negative infinity.
        /// </summary>
        public float GetHarmU(int index)
        {
            index = (index / 2) - 1;
            if (Har == null || Har.Length <= index)
                return Single.NegativeInfinity;
            else
                return calculateHarmNovar(Har[index]);
        }

        /// <summary>
        /// A null or too-short Har gives negative infinity, unlike the NaN that a 255 byte yields.
        /// </summary>
        private float CalculateHarm(byte index)
        {
            if (Har == null || Har.Length <= index)
                return Single.NegativeInfinity;
            else
                return calculateHarmNovar(Har[index]);
        }

        /// <summary>
        /// 42.2 Hz plus 0.1 Hz per step: raw 78 is 50.0 Hz and 254 is 67.6 Hz; 255 means no value.
        /// </summary>
        private float CalculateFr(byte b)
        {
            if (b == 255) return Single.NaN;
            else return b * 0.1f + 42.2f;
        }

        /// <summary>
        /// Piecewise scale: 0-150 read as is, 151-200 in steps of 5 (151 gives 155, 200 gives 400),
        /// 201-254 in steps of 10 (201 gives 410, 254 gives 940); 255 means no value.
        /// </summary>
        private float CalculateCHL(byte b)
        {
            if (b == 255) return Single.NegativeInfinity;
            else if (b <= 150) return b;
            else if (b <= 200) return b * 5 - 600;
            else return b * 10 - 1600;
        }


        /// <summary>
        /// Reads the byte as signed two's complement, so 200 gives -56 °C; 127, the largest
        /// positive code, marks no value.
        /// </summary>
        private float CalculateT(byte b)
        {
            if (b == 127) return Single.NaN;
            else if (b > 127) return b - 256;
            else return b;
        }

        /// <summary>
        /// Returns one 19-entry spectrum where index k is harmonic order k+1: index 0 is the
        /// fundamental fixed at 100, odd indices (even orders) are NaN, and indices 2 to 18 come
        /// from Har[0] to Har[8]. The outer array gives it the same shape as the per-phase result
        /// of GetHarmI.
        /// </summary>
        public float[][] GetHarmU()
        {
            if (Har == null) return null; 
            var result = new float[19];
            result[0] = 100f;
            for (int i = 1; i < 19; i +=2)
                result[i] = Single.NaN;
            for (int i = 0; i < 9; i++)
                result[(i + 1) * 2] = calculateHarmNovar(Har[i]);
            return new[] { result };
        }

        /// <summary>
        /// Without any phase object, one spectrum is built from Har[9] to Har[17] the same way as
        /// GetHarmU. Otherwise the outer array has three entries, one spectrum per phase, with null
        /// for a phase that is missing or has no HarI.
        /// </summary>
        public float[][] GetHarmI()
        {
            if (Phase1 == null && Phase2 == null && Phase3 == null) {
                if (Har == null) return null;
                var result = new float[19];
                result[0] = 100f;
                for (int i = 1; i < 19; i += 2)
                    result[i] = Single.NaN;
                for (int i = 1; i < 10; i++)
                    result[i * 2] = calculateHarmNovar(Har[i + 8]);
                return new[] { result };
            }
            NovarPhase[] phases = { Phase1, Phase2, Phase3 };
            float[][] harmI = new float[3][];
            for (int i = 0; i < 3; i++)
            {
                var phase = phases[i];
                if (phase == null || phase.HarI == null)
                {

                    harmI[i] = null;
                    continue;
                }
                var result = new float[19];
                result[0] = 100f;
                for (int j = 1; j < 19; j += 2)
                    result[j] = Single.NaN;
                for (int j = 0; j < 9; j++)
                    result[(j + 1) *2] = calculateHarmNovar(phase.HarI[j]);
                harmI[i] = result;
            }
            return harmI;
        }

        /// <summary>
        /// Piecewise percent scale: 0-100 in 0.1 steps up to 10 %, 101-200 as 0.5*(b-80) (101 gives
        /// 10.5, 200 gives 60), 201-254 as 2.5*(b-176) (201 gives 62.5, 254 gives 195); 255 is NaN.
        /// </summary>
        private static float calculateHarmNovar(byte b)
        {
            if (b == 255) return Single.NaN;
            if (b <= 100) return ((float)b)*0.1f;
            if (b <= 200) return 0.5f * ((float)b - 80f);
            return 2.5f * ((float)b - 176f);
        }

        /// <summary>
        /// Writes fields in the order fromByteArray reads the long layout, with zeros in the 6-byte
        /// header and the skipped bytes. The result is 60 bytes when THD and Har hold 2 and 18
        /// bytes. A state parsed from a 35-byte frame is written in this long form, carrying its
        /// fill values.
        /// </summary>
        public override ByteArray toByteArray()
        {

            ByteArray result = new ByteArray(60);
            result.counter = 0;
            result.append_u16_BE(0); result.append_u16_BE(0); result.append_u16_BE(0);
            result.append_u16_BE(MTP);
            result.append_u8(Fr);
            result.append_u16_BE(I);
            result.append_u16_BE(I50);
            result.append_s16_BE(Ir);
            result.append_s16_BE(Ii);
            result.append_s16_BE(Fi);
            result.append_u8(Kos);
            result.append_ByteArray(THD);
            result.append_ByteArray(Har);
            result.append_u16_BE(U);
            result.append_u16_BE(U50);
            result.append_u8(CHL);
            result.append_s16_BE(DeltaIi);
            result.append_u8(T);
            result.append_u8(Input);
            result.append_u8(0);
            result.append_u8(MTN);
            result.append_u8(Unom);
            result.append_u16_BE(ActRelayState);
            result.append_u8(0);
            result.append_u8(0);
            result.append_u8(RegState);
            result.append_u8(StateLEDs);
            result.append_u8(RegTime);
            result.append_u8(confChange);
            // The 75-byte phase block follows only when at least one phase exists, giving a
            // 135-byte frame.
            var phases = toByteArayPhases();
            if (phases != null) result += phases;
            return result;
        }

        /// <summary>
        /// Returns null when no phase exists. Missing phases are replaced by empty ones and stored
        /// in Phase1 to Phase3, so afterwards the three-phase properties sum phases and read
        /// negative infinity wherever a filled-in phase has no reading.
        /// </summary>
        private ByteArray toByteArayPhases()
        {
            if (Phase1 == null && Phase2 == null && Phase3 == null) return null;
            // 25 bytes per phase: seven 16-bit values, Kos, THDI and nine harmonic bytes, written
            // in the order FromByteArayPhases reads them.
            ByteArray ba = new ByteArray(15 * 5);
            if (Phase1 == null) Phase1 = new NovarPhase(Session, kI, kU, true);
            if (Phase2 == null) Phase2 = new NovarPhase(Session, kI, kU, true);
            if (Phase3 == null) Phase3 = new NovarPhase(Session, kI, kU, true);
            ba.append_u16_BE(Phase1.I); ba.append_u16_BE(Phase2.I); ba.append_u16_BE(Phase3.I);
            ba.append_u16_BE(Phase1.I50); ba.append_u16_BE(Phase2.I50); ba.append_u16_BE(Phase3.I50);
            ba.append_s16_BE(Phase1.Ir); ba.append_s16_BE(Phase2.Ir); ba.append_s16_BE(Phase3.Ir);
            ba.append_s16_BE(Phase1.Ii); ba.append_s16_BE(Phase2.Ii); ba.append_s16_BE(Phase3.Ii);
            ba.append_s16_BE(Phase1.Fi); ba.append_s16_BE(Phase2.Fi); ba.append_s16_BE(Phase3.Fi);
            ba.append_s8(Phase1.Kos); ba.append_s8(Phase2.Kos); ba.append_s8(Phase3.Kos);
            ba.append_u8(Phase1.THDI); ba.append_u8(Phase2.THDI); ba.append_u8(Phase3.THDI);
            ba.append_ByteArray(Phase1.HarI); ba.append_ByteArray(Phase2.HarI); ba.append_ByteArray(Phase3.HarI);
            ba.append_u16_BE(Phase1.U); ba.append_u16_BE(Phase2.U); ba.append_u16_BE(Phase3.U);
            ba.append_u16_BE(Phase1.U50); ba.append_u16_BE(Phase2.U50); ba.append_u16_BE(Phase3.U50);
            return ba;
        }
        #endregion
        #region  Own internal

        public override byte GetCMD()
        {
            return 0x30;
        }

        public override byte SetCMD()
        {
            return 0x00;
        }

        public override bool HasPin()
        {
            return true;
        }

        /// <summary>
        /// Returns the fundamental value divided by 100 as a one-element array, the same shape
        /// GetHarm1PercI uses when there are no phases.
        /// </summary>
        public float[] GetHarm1PercU() => new[] { u50C / 100f };

        /// <summary>
        /// Per-phase values only when all three phases exist; otherwise the single-block I50 value.
        /// </summary>
        public float[] GetHarm1PercI() => Phase1 != null && Phase2 != null && Phase3 != null ?
            new[] { Phase1.i50C / 100f, Phase2.i50C / 100f, Phase3.i50C / 100f } :
            new[] { i50C / 100f };

        #endregion

        public class NovarPhase : XPLiteObject
        {
            private int _Id;
            /// <summary>
            /// Copied from the owning NovState at construction and in its OnLoaded; not persisted.
            /// </summary>
            [NonPersistent]
            public float kI;
            [NonPersistent]
            public float kU;
            [NullValue(ushort.MaxValue)]
            public ushort I; //I fundamentálu
            [NullValue(ushort.MaxValue)]
            public ushort I50; //I50Hz fundamentálu
            [NullValue(short.MaxValue)]
            public short Ir;
            [NullValue(short.MaxValue)]
            public short Ii;
            [NullValue(short.MaxValue)]
            public short Fi;
            [NullValue(sbyte.MaxValue)]
            public sbyte Kos;
            /// <summary>
            /// Nine bytes for current harmonics 3 to 19, decoded by calculateHarmNovar.
            /// </summary>
            public byte[] HarI;
            [NullValue(byte.MaxValue)]
            public byte THDI;
            [NullValue(ushort.MaxValue)]
            public ushort U;
            [NullValue(ushort.MaxValue)]
            public ushort U50;

            public NovarPhase()
            {
            }

            public NovarPhase(Session session) : base(session)
            {
            }

            /// <summary>
            /// With empty set, every field takes its no-reading code, so encoding writes markers
            /// that decode back to NaN or negative infinity.
            /// </summary>
            public NovarPhase(Session session, float kI, float kU, bool empty) :this(session, kI, kU)
            {
                if (empty) {
                    I = 0xFFFF;
                    I50 = 0xFFFF;
                    Ir = 0x7FFF;
                    Ii = 0x7FFF;
                    Fi = 0x7FFF;
                    Kos = 0x7F;
                    HarI = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                    THDI = 0xFF;
                    U = 0xFFFF;
                    U50 = 0xFFFF;
                }
            }

            public NovarPhase(Session session, float kI, float kU) : base(session)
            {
                this.kI = kI;
                this.kU = kU;
            }

            [Key(true)]
            public int Id { get { return _Id; } set { _Id = value; } }

            public float uC => U == 65535 ? Single.NaN : U * kU;

            public float u50C => U50 == 65535 ? Single.NaN : U50 * kU;

            [QuantityDescript("I{}", "A", "I")]
            public float iC => I == 65535 ? Single.NegativeInfinity : I * kI;

            [QuantityDescript("Ifh{}", "A", "Ifh")]
            public float i50C => I50 == 65535 ? Single.NegativeInfinity : I50 * kI;
            public float iRC => Ir == 32767 ? Single.NegativeInfinity : Ir * kI;
            public float iIC => Ii == 32767 ? Single.NegativeInfinity : Ii * kI;

            [QuantityDescript("ΔφIfh{}", "°", "φIfh")]
            public float fiC => Fi == 32767 ? Single.NegativeInfinity : Fi;

            [QuantityDescript("ThdI{}", "%(THD)", "THDI")]
            public float ThdIC => THDI.calculateTHD();

            /// <summary>
            /// Per-phase powers use the same formulas as the three-phase fallback, without the
            /// factor 3.
            /// </summary>
            [QuantityDescript("Pfh{}", "W", "Pfh")]
            public float PfhC => (Ir == 32767 || U50 == 65535) ? Single.NegativeInfinity : U50 * Ir * kU * kI;

            [QuantityDescript("Qfh{}", "var", "Qfh")]
            public float QfhC => (Ii == 32767 || U50 == 65535) ? Single.NegativeInfinity : U50 * Ii * kU * kI;

            [QuantityDescript("Sfh{}", "VA", "Sfh")]
            public float SfhC => (I50 == 65535 || U50 == 65535) ? Single.NegativeInfinity : U50 * I50 * kU * kI;

            [QuantityDescript("S{}", "VA", "S")]
            public float SC => (I == 65535 || U == 65535) ? Single.NegativeInfinity : U * I * kU * kI;

            [QuantityDescript("Cos φ{}", "(COS)", "Cos φ")]
            public CosVal CosFi => new CosVal(PfhC, QfhC);


            /// <summary>
            /// HarI[0] to HarI[8] hold orders 3 to 19.
            /// </summary>
            [QuantityDescript("I{}h,3", "%", "Harmonics", "I{}h")]
            public float HarmI3 => CalculateHarm(0);
            [QuantityDescript("I{}h,5", "%", "Harmonics", "I{}h")]
            public float HarmI5 => CalculateHarm(1);
            [QuantityDescript("I{}h,7", "%", "Harmonics", "I{}h")]
            public float HarmI7 => CalculateHarm(2);
            [QuantityDescript("I{}h,9", "%", "Harmonics", "I{}h")]
            public float HarmI9 => CalculateHarm(3);
            [QuantityDescript("I{}h,11", "%", "Harmonics", "I{}h")]
            public float HarmI11 => CalculateHarm(4);
            [QuantityDescript("I{}h,13", "%", "Harmonics", "I{}h")]
            public float HarmI13 => CalculateHarm(5);
            [QuantityDescript("I{}h,15", "%", "Harmonics", "I{}h")]
            public float HarmI15 => CalculateHarm(6);
            [QuantityDescript("I{}h,17", "%", "Harmonics", "I{}h")]
            public float HarmI17 => CalculateHarm(7);
            [QuantityDescript("I{}h,19", "%", "Harmonics", "I{}h")]
            public float HarmI19 => CalculateHarm(8);

            /// <summary>
            /// A null or too-short HarI gives negative infinity; a 255 byte gives NaN.
            /// </summary>
            public float CalculateHarm(byte index)
            {
                if (HarI == null || HarI.Length <= index)
                    return Single.NegativeInfinity;
                else
                    return calculateHarmNovar(HarI[index]);
            }

            /// <summary>
            /// Empty override, so the base class's AfterConstruction logic does not run for this
            /// type.
            /// </summary>
            public override void AfterConstruction() { }
        }
    }
}
