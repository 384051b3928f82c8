/*
 * Decodes and encodes one measurement record carried as a big-endian byte buffer. The record holds
 * voltages, currents, powers, flicker, THD, harmonics, phasors, calibration factors and waveform
 * samples. fromByteArray first picks optional sections from the buffer's total length and
 * allocates the arrays through createArrays. It then reads a fixed header and the blocks switched
 * on by flags in the leading SmpMsgCfgInt word; per-phase values appear only for the phases that
 * word enables. After the phasors are read, CalculateUnb derives voltage and current unbalance and
 * an angle from them. toByteArray writes the header and the flag-selected blocks back in the same
 * order, without the length-selected extras.
 */
using System; 
using QUADETOR.Structures.DT; 
using System.Xml.Serialization;
using System.ComponentModel;
using QUADETOR.Structures.Novar;

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// XPO's NonPersistent attribute keeps this class from being mapped to a table even though it
    /// can be built with a Session, so its values live only in these fields and in the byte buffer.
    /// </summary>
    [DevExpress.Xpo.NonPersistent]
    public class SmpActData : QuadetorStructure
    {

        /// <summary>
        /// Raw phasor readings for four slots, with unsigned magnitudes and signed angles.
        /// CalculateUnb treats an angle as radians times 4096 and uses only slots 0 to 2.
        /// </summary>
        public class StructPhasors
        {
            public ushort[] Uf;
            public ushort[] If;
            public short[] FiU;
            public short[] FiI;
        }
        /// <summary>
        /// Config word read first from every buffer. Its flags decide which per-phase values and
        /// blocks exist in both fromByteArray and toByteArray, so it must be set before toByteArray
        /// runs.
        /// </summary>
        private SmpMsgCfgInt _msgCfgInt;
        private byte _configChange;
        private ushort _errCode;

        private byte _overfl;
        private byte _underfl;
        private ushort _inputOutput;
      

        private ushort _freq;
        private float _analogValue;

        private float _unbU;
        private float _unbI;
        private float _fiUnbI; 

        private byte _phaseOrder;

        /// <summary>
        /// uLN gets slots 0 to 3 from enabled phases, uLL only slots 0 to 2, and iL slots 0 to 3
        /// per phase plus slot 4 from the fixed header.
        /// </summary>
        private UInt16[] _uLN;
        private UInt16[] _uLL;
        private UInt16[] _iL;

        /// <summary>
        /// Five slots each. The full layout stores the fourth phase-enabled value in slot 4 and
        /// never writes slot 3; only the 67-byte sync layout fills slots 0 to 3 of pwr, var and
        /// pwrfh.
        /// </summary>
        private Single[] _pwr;
        private Single[] _pwrfh;
        private Single[] _var;
        private Single[] _varfh;
        /// <summary>
        /// Four slots, of which only 0 to 2 are ever written; 10000 marks a raw 65535 from the
        /// device.
        /// </summary>
        private Single[] _pst;
        private Single[] _plt;
            
        private UInt16[] _uTHD;
        private UInt16[] _iTHD;

        /// <summary>
        /// Indexed [phase][j], with four phases of 64 entries allocated by createArrays; entries
        /// the isOdd rule skips stay 0 after a fresh parse.
        /// </summary>
        private UInt16[][] _HsgU;
        private UInt16[][] _HsgI;
        private Int16[][] _FiHsgUI;

        private UInt16[][] _IHsgU;
        private UInt16[][] _IHsgI; 

        private StructPhasors _Phasors;
        /// <summary>
        /// Calibration factors: fixed constants for the 3766-byte layout, floats read from the
        /// buffer otherwise.
        /// </summary>
        private float _kalibracniU;
        private float _kalibracniI;

        private ushort _flags;

        private int _actMPX;


        [Category("Configuration")]    
        public SmpMsgCfgInt msgCfgInt
        {
            get {return _msgCfgInt;}
	        set { _msgCfgInt = value; }
        }

        [Category("General Information")]
        public byte configChange
        {
            get {return _configChange;}
	        set { _configChange = value; }
        }

        [Category("General Information")]
        public ushort errCode
        {
            get {return _errCode;}
	        set { _errCode = value; }
        }

        

        [Category("General Information")]
        public byte overfl
        {
            get {return _overfl;}
	        set { _overfl = value; }
        }

        [Category("General Information")]
        public byte underfl
        {
            get {return _underfl;}
	        set { _underfl = value; }
        }

        [Category("General Information")]
        public ushort inputOutput
        {
            get {return _inputOutput;}
	        set { _inputOutput = value; }
        }
                
        [Category("General Information")]
        public ushort freq
        {
            get {return _freq;}
	        set { _freq = value; }
        }

        [Category("General Information")]
        public float analogValue
        {
            get {return _analogValue;}
	        set { _analogValue = value; }
        }

        /// <summary>
        /// Eight slots each. The navarSfg layout fills slots 0 to 3 of both arrays and turns
        /// readings below -55 into NaN. The sync layout fills analogValueI slots 0 to 2 with the
        /// plain unsigned 16-bit numbers.
        /// </summary>
        public float[] analogValueI = new float[8];
        public float[] analogValueO = new float[8];

        /// <summary>
        /// Filled only in the multiLastChangeCounter layout, which reads them interleaved per index
        /// as dQ, rlQ, rcQ, regTimeStart, regTime.
        /// </summary>
        public float[] dQ = new float[4];
        public float[] rlQ = new float[4];
        public float[] rcQ = new float[4];
        public float[] regTime = new float[4];
        public float[] regTimeStart = new float[4];

         /// <summary>
         /// Stays null unless a multiLastChangeCounter buffer was parsed, which creates a new
         /// instance on each parse.
         /// </summary>
         public QUADETOR.Structures.Novar.NovPFC PFC;

         /// <summary>
         /// XML-serializable copy of HDO as three rows of two floats, because XmlSerializer cannot
         /// handle multidimensional arrays and HDO itself carries XmlIgnore. The getter builds a
         /// new jagged array each time. The setter copies into the existing HDO, so the incoming
         /// value needs at least three rows of two entries or indexing throws.
         /// </summary>
         public float[][] HDOSerializace
         {
             get {
                 float[][] hodnoty = { new float[2], new float[2], new float[2] };
                 for (int i = 0; i < 3; i++)
                 {
                     for (int j = 0; j < 2; j++)
                         hodnoty[i][j] = HDO[i, j];
                 }

                 return hodnoty;
             }
             set
             {
                 for (int i = 0; i < 3; i++)
                 {
                     for (int j = 0; j < 2; j++)
                         HDO[i, j] = value[i][j];
                 }

             }
         }

         /// <summary>
         /// Filled only when phasors are present and the buffer length selects
         /// normalOverrangeValues; otherwise it keeps earlier contents.
         /// </summary>
         [XmlIgnore]
         public float[,] HDO = new float[3,2];

        [Category("Unbalance and Flicker")]
        public float unbU
        {
            get {return _unbU;}
	        set { _unbU = value; }
        }

        [Category("Unbalance and Flicker")]
        public float unbI
        {
            get {return _unbI;}
	        set { _unbI = value; }
        }

        [Category("Unbalance and Flicker")]
        public float fiUnbI
        {
            get {return _fiUnbI;}
	        set { _fiUnbI = value; }
        }

        [Category("General Information")]
        public byte phaseOrder
        {
            get {return _phaseOrder;}
	        set { _phaseOrder = value; }
        }

        [Category("Voltages")]
        public UInt16[] uLN
        {
            get {return _uLN;}
	        set { _uLN = value; }
        }

        [Category("Voltages")]
        public UInt16[] uLL
        {
            get {return _uLL;}
	        set { _uLL = value; }
        }

        [Category("Currents")]
        public UInt16[] iL
        {
            get {return _iL;}
	        set { _iL = value; }
        }

        [Category("Powers")]
        public Single[] pwr
        {
            get {return _pwr;}
	        set { _pwr = value; }
        }

        [Category("Powers")]
        public Single[] pwrfh
        {
            get {return _pwrfh;}
	        set { _pwrfh = value; }
        }

        [Category("Powers")]
        public Single[] var
        {
            get {return _var;}
	        set { _var = value; }
        }

        [Category("Powers")]
        public Single[] varfh
        {
            get {return _varfh;}
	        set { _varfh = value; }
        }

        [Category("Unbalance and Flicker")]
        public Single[] pst
        {
            get {return _pst;}
	        set { _pst = value; }
        }

        [Category("Unbalance and Flicker")]
        public Single[] plt
        {
            get {return _plt;}
	        set { _plt = value; }
        }

        [Category("Harmonics and Interharmonics")]
        public UInt16[] uTHD
        {
            get {return _uTHD;}
	        set { _uTHD = value; }
        }

        [Category("Harmonics and Interharmonics")]
        public UInt16[] iTHD
        {
            get {return _iTHD;}
	        set { _iTHD = value; }
        }

        [Category("Harmonics and Interharmonics")]
        public UInt16[][] HsgU
        {
            get {return _HsgU;}
	        set { _HsgU = value; }
        }

        [Category("Harmonics and Interharmonics")]
        public UInt16[][] HsgI
        {
            get {return _HsgI;}
	        set { _HsgI = value; }
        }

        [Category("Harmonics and Interharmonics")]
        public Int16[][] FiHsgUI
        {
            get {return _FiHsgUI;}
	        set { _FiHsgUI = value; }
        }

        [Category("Harmonics and Interharmonics")]
        public UInt16[][] IHsgU
        {
            get { return _IHsgU; }
            set { _IHsgU = value; }
        }

        [Category("Harmonics and Interharmonics")]
        public UInt16[][] IHsgI
        {
            get { return _IHsgI; }
            set { _IHsgI = value; }
        }

        [Category("Phasors")]
        public StructPhasors Phasors
        {
            get {return _Phasors;}
	        set { _Phasors = value; }
        }

        /// <summary>
        /// Set by the dataExtra layout, by the fixed 3766-byte constants, or by two floats after
        /// the phasor block when the top byte of msgCfgInt.Value is nonzero; otherwise left
        /// unchanged.
        /// </summary>
        public float KalibracniU
        {
            get { return _kalibracniU; }
            set { _kalibracniU = value; }
        }

        public float KalibracniI
        {
            get { return _kalibracniI; }
            set { _kalibracniI = value; }
        }

        public ushort flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        /// <summary>
        /// Read as one byte; toByteArray writes it back cast to byte, so only the low 8 bits
        /// survive.
        /// </summary>
        public int ActMPX
        {
            get { return _actMPX; }
            set { _actMPX = value; }
        }

        /// <summary>
        /// Eight channels of 64 or 128 samples depending on layout; only channels enabled by
        /// isWavesamples are read.
        /// </summary>
        [Category("Wave Samples")]
        public Int16[][] waveSamples
        {
            get { return _waveSamples; }
            set { _waveSamples = value; }
        }

        private Int16[][] _waveSamples;

        /// <summary>
        /// Reset to false at the start of every fromByteArray and set for the 3776, 3856, 3808,
        /// 3775 and 5150 byte layouts, all of which end the parse without reading wave samples.
        /// </summary>
        public bool PomocnaData;

        /// <summary>
        /// 512 entries by default; the dataExtra layout replaces it with a new 2560-entry array.
        /// </summary>
        public Int16[] pomocnaData = new Int16[512];

        /// <summary>
        /// Keeps the last parsed buffer; its counter is left at the end of the read, except in the
        /// sync layout, which rewinds it to 0.
        /// </summary>
        public ByteArray BA;

        /// <summary>
        /// No direct createArrays call is needed, because fromByteArray allocates arrays sized for
        /// the buffer's layout.
        /// </summary>
        public SmpActData(ByteArray ba)
        {
            this.fromByteArray(ba);
        }

        /// <summary>
        /// Allocates 64-sample arrays so an empty record can be filled field by field and passed to
        /// toByteArray.
        /// </summary>
        public SmpActData()
        {
          createArrays(64);
        }

        public SmpActData(DevExpress.Xpo.Session session) : base(session)
        {
            createArrays(64);
        }

        /// <summary>
        /// The chained session constructor allocates 64-sample arrays first, and fromByteArray then
        /// replaces them with arrays matching the buffer.
        /// </summary>
        public SmpActData(ByteArray ba, DevExpress.Xpo.Session session) : this(session)
        {
            this.fromByteArray(ba);
        }
     
        /// <summary>
        /// Sums three phasors as complex numbers in three ways: unrotated, with phases 2 and 3
        /// rotated by 2π/3 and 4π/3, and with the reverse rotations. With Fi false it returns the
        /// unrotated magnitude as a percentage of the larger rotated magnitude, capped at 100. With
        /// Fi true it returns, in degrees, the angle of the larger rotated sum minus the reference
        /// angle fiU1.
        /// </summary>
        private float CalculateUnb(Int16 fi1, Int16 fi2, Int16 fi3, float val1, float val2, float val3, bool Fi, float fiU1)
        {
            // Raw angles are radians times 4096; for example a raw value of 6434 gives about 1.571
            // rad.
            float fi1Rad = (float)fi1 / 4096f;
            float fi2Rad = (float)fi2 / 4096f;
            float fi3Rad = (float)fi3 / 4096f;


            float realT1 = 0;
            float imagT1 = 0;
            float realT2;
            float imagT2;
            float imagT3;
            float realT3;

            float val = 0;
            float val2s;

            float realU1 = 0;
            float imagU1 = 0;
            float realU2 = 0;
            float imagU2 = 0;
            float realU3 = 0;
            float imagU3 = 0;

            // Phase 1 is the same in all three sums, so its real and imaginary parts are computed
            // once.
            realT1 = val1 * (float)Math.Cos(fi1Rad);
            imagT1 = val1 * (float)Math.Sin(fi1Rad);

            // The unrotated sum is needed only for the percentage result, so the angle mode skips
            // it and leaves val at 0.
            if (Fi == false)
            {
                realT2 = realT1 + val2 * (float)Math.Cos(fi2Rad) + val3 * (float)Math.Cos(fi3Rad);
                imagT2 = imagT1 + val2 * (float)Math.Sin(fi2Rad) + val3 * (float)Math.Sin(fi3Rad);

                val = (float)Math.Sqrt(realT2 * realT2 + imagT2 * imagT2);
            }
            // 2.0943950 and 4.1887900 are 2π/3 and 4π/3. For a balanced set with raw angles 0,
            // -8578 and -17157 and magnitudes of 100, this sum is about 300 and the
            // reverse-rotated one is about 0.
            realT3 = realT1 + val2 *(float)Math.Cos(fi2Rad + 2.0943950f) + val3 *(float)Math.Cos(fi3Rad + 4.1887900f);
            imagT3 = imagT1 + val2 *(float)Math.Sin(fi2Rad + 2.0943950f) + val3 *(float)Math.Sin(fi3Rad + 4.1887900f);

            val2s = (float)Math.Sqrt(realT3 * realT3 + imagT3 * imagT3);

            float realT5 = realT1 + val2 * (float)Math.Cos(fi2Rad + 4.1887900f) + val3 * (float)Math.Cos(fi3Rad + 2.0943950f);
            float imagT5 = imagT1 + val2 * (float)Math.Sin(fi2Rad + 4.1887900f) + val3 * (float)Math.Sin(fi3Rad + 2.0943950f);

            // realT1 is reused here to hold the magnitude of the reverse-rotated sum, so phase 1's
            // real part is no longer available below.
            realT1 = (float)Math.Sqrt(realT5 * realT5 + imagT5 * imagT5);

            float Unb;
            float fi;
            if (Fi == false)
            {
                // The larger rotated magnitude is the divisor. In the balanced example 0 / 300
                // gives about 0 %. When all magnitudes are 0, both divisors are 0 and the result
                // is NaN, which the cap does not change.
                if (realT1 > val2s)
                {
                    Unb = ((val / realT1) * 100);
                    if (Unb > 100) Unb = 100;
                }
                else
                {
                    Unb = ((val / val2s) * 100);
                    if (Unb > 100) Unb = 100;
                }
                return Unb;
            }
            // Math.Atan returns values in (-π/2, π/2), so the quadrant of the sum is lost, and a
            // real part of 0 gives a float infinity and an angle of ±π/2.
            if (realT1 > val2s)
            {
                fi = (float)Math.Atan((imagT5) / (realT5)) - ((float)fiU1 / 4096f);
            }
            else
            {
                fi = (float)Math.Atan((imagT3) / (realT3)) - ((float)fiU1 / 4096f); ;
            }
            // After subtracting the reference, angles above π/2 are mirrored to π minus the angle;
            // for example 2.0 rad becomes about 1.14 rad, or about 65.4°.
            if (fi > 1.570796f)
            {
                fi = 3.141592f - fi;
            }
            return fi * 180f / (float)Math.PI;
        }


        

        /// <summary>
        /// Allocates every measurement array with fixed sizes and fresh zeros, plus eight wave
        /// channels of pocetVzorku samples. Because it replaces all arrays, values from an earlier
        /// parse do not survive.
        /// </summary>
        private void createArrays(int pocetVzorku)
        {
            uLL = new UInt16[4];
            uLN = new UInt16[4];
            iL  = new UInt16[5];


            pwr = new Single[5]; 
	        pwrfh = new Single[5];
	        var = new Single[5];
	        varfh = new Single[5];

	        uTHD = new UInt16[4];
	        iTHD = new UInt16[4];

	        pst = new Single[4];
	        plt = new Single[4];

            HsgU = new UInt16[4][];
            HsgI = new UInt16[4][];
            
            IHsgU = new UInt16[4][];
            IHsgI = new UInt16[4][];
            FiHsgUI = new Int16[4][];
            
            waveSamples = new Int16[8][];

            Phasors = new StructPhasors();
            Phasors.Uf = new UInt16[4];
            Phasors.If = new UInt16[4];
            Phasors.FiU = new Int16[4];
            Phasors.FiI = new Int16[4];

            for (int j = 0; j < 4; j++)
            {
                HsgU[j] = new UInt16[64];
                HsgI[j] = new UInt16[64];
                FiHsgUI[j] = new Int16[64];

                IHsgU[j] = new UInt16[64];
                IHsgI[j] = new UInt16[64];
                waveSamples[j] = new Int16[pocetVzorku];
                waveSamples[j + 4] = new Int16[pocetVzorku];
            }      
        }

        /// <summary>
        /// The total byte length selects the layout. 3766 uses fixed calibration constants. 4798,
        /// 4822 and 4830 use 128 samples, and 4822 and 3798 add the HDO block. 4830 and 3808 add
        /// analog inputs and outputs. 3776, 3856 and 3808 end with auxiliary data, 3775 with ActMPX
        /// and auxiliary data, and 5150 with calibration and 2560 auxiliary words. 67 is the short
        /// sync record, and 4878 and 5089 add the PFC block. Any other length reads the plain
        /// layout with 64 samples.
        /// </summary>
        public override void fromByteArray(ByteArray ba)
        {

            // All reads below advance ba.counter, so field order must match the device layout
            // exactly.
            BA = ba;
            bool vzorceKwFix = false;
            int pocetVzorku = 64;
            PomocnaData = false;
            bool terminalVerze = false;
            bool dataExtra = false;
            bool navarSfg = false;
            bool multiLastChangeCounter = false;
            bool normalOverrangeValues = false;
            bool isSync = false;
            if (ba.bytes.Length == 3774)
            {
                vzorceKwFix = false;
            }
            if (ba.bytes.Length == 3766)
            {
                vzorceKwFix = true;
            }
            if (ba.bytes.Length == 4798)
            {
                pocetVzorku = 128;
            }
            if(ba.bytes.Length == 3776)
            {
                PomocnaData = true;
            }
            if(ba.bytes.Length == 3775)
            {
                terminalVerze = true;
            }
            if(ba.bytes.Length == 5150)
            {
                dataExtra = true;
            }
            if(ba.bytes.Length == 4822)
            {
                normalOverrangeValues = true;
                pocetVzorku = 128;
            }
            if(ba.bytes.Length == 3798)
            {
                normalOverrangeValues = true;
            }
            if (ba.bytes.Length == 4830)
            {
                pocetVzorku = 128;
                navarSfg = true;
            }
            if (ba.bytes.Length == 4830)
            {
                pocetVzorku = 128;
                navarSfg = true;
            }
            if(ba.bytes.Length == 67)
            {
                isSync = true;
            }
            if (ba.bytes.Length == 4878)
            {
                multiLastChangeCounter = true;
            }
            if(ba.bytes.Length == 5089)
            {
                multiLastChangeCounter = true;
            }
            if (ba.bytes.Length == 3856)
            {
                PomocnaData = true;
            }
            if (ba.bytes.Length == 3808)
            {
                PomocnaData = true;
                navarSfg = true;
            }
            // Arrays are allocated before any read, so every index used below exists, and only the
            // length-derived sample count can differ.
            createArrays(pocetVzorku);
            
            // Parsing always starts at byte 0, whatever counter value the caller left.
            ba.counter = 0;
            msgCfgInt = new SmpMsgCfgInt(ba.read_u32_BE());
            byte sizeArray;

            // The sync layout is exactly 67 bytes: 4 config, 1 change byte, 2 frequency, 6 each
            // for uLN, uLL and iL, 8 each for pwr, var and pwrfh, and 6 each for uTHD, iTHD and
            // analog inputs.
            if (isSync)
            {
                configChange = ba.read_u8();
                freq = ba.read_u16_BE();
                for (int j = 0; j < 3; j++)
                {
                    uLN[j] = ba.read_u16_BE();
                }
                for (int j = 0; j < 3; j++)
                {
                    uLL[j] = ba.read_u16_BE();
                }
                for (int j = 0; j < 3; j++)
                {
                    iL[j] = ba.read_u16_BE();
                }
                for (int j = 0; j < 4; j++)
                {
                    // The Int16 cast makes power and reactive power signed, so raw 0xFFFC becomes
                    // -4 and then -1.0.
                    pwr[j] = (Int16)ba.read_u16_BE() / 4.0f;
                }
                for (int j = 0; j < 4; j++)
                {
                    var[j] = (Int16)ba.read_u16_BE() / 4.0f;
                }
                for (int j = 0; j < 4; j++)
                {
                    // pwrfh is not cast to Int16, so raw 0xFFFC becomes 65532 / 4 = 16383.
                    pwrfh[j] = ba.read_u16_BE() / 4.0f;
                }
                uTHD[0] = ba.read_u16_BE();
                uTHD[1] = ba.read_u16_BE();
                uTHD[2] = ba.read_u16_BE();
                iTHD[0] = ba.read_u16_BE();
                iTHD[1] = ba.read_u16_BE();
                iTHD[2] = ba.read_u16_BE();
                analogValueI[0] = ba.read_u16_BE();
                analogValueI[1] = ba.read_u16_BE();
                analogValueI[2] = ba.read_u16_BE();
                // The counter is rewound before returning, unlike the other layouts, and fields
                // outside this short list keep their zeroed values from createArrays.
                ba.counter = 0;
                return;
            }

            // The fixed header of the full layout occupies 17 bytes after the config word, before
            // the optional analog block.
            configChange = ba.read_u8();
            errCode = ba.read_u16_BE();
            flags = ba.read_u16_BE();
            overfl = ba.read_u8();
            underfl = ba.read_u8();
            inputOutput = ba.read_u16_BE();

            freq = ba.read_u16_BE();
            analogValue = ba.read_float_BE();
           // The navarSfg block adds eight floats (32 bytes) between analogValue and iL[4].
           if(navarSfg)
           {
                analogValueI[0] = ba.read_float_BE();
                analogValueI[1] = ba.read_float_BE();
                analogValueI[2] = ba.read_float_BE();
                analogValueI[3] = ba.read_float_BE();

                analogValueO[0] = ba.read_float_BE();
                analogValueO[1] = ba.read_float_BE();
                analogValueO[2] = ba.read_float_BE();
                analogValueO[3] = ba.read_float_BE();
               // Readings below -55 are replaced by NaN in both arrays.
               for(int j = 0; j < 4; j++)
               {
                   if(analogValueI[j] < -55)
                   {
                       analogValueI[j] = Single.NaN;
                   }
                   if(analogValueO[j] < -55)
                   {
                       analogValueO[j] = Single.NaN;
                   }
               }
           }
            // iL[4] always comes from the header and not from the per-phase current loop, which
            // fills slots 0 to 3.
            iL[4] = ba.read_u16_BE();
            
            
            // The dataExtra layout stops here: after two calibration floats and ActMPX it reads
            // 2560 signed words and skips all measurement blocks.
            if (dataExtra == true)
            {
                KalibracniU = ba.read_float_BE();
                KalibracniI = ba.read_float_BE();
                ActMPX = ba.read_u8();
                PomocnaData = true;
                pomocnaData = new Int16[2560];
                for (int i = 0; i < 2560; i++)
                {
                    pomocnaData[i] = (Int16)ba.read_u16_BE();
                }
                return;
            }


            ActMPX = ba.read_u8(); 
            // This byte is read only to advance the counter; toByteArray writes 0 in its place.
            byte nic = ba.read_u8();
            phaseOrder = ba.read_u8();
            // The 4878 and 5089 byte layouts keep createArrays at 64 samples, so the wave channels
            // are reallocated to 128 here before anything reads them.
            if(multiLastChangeCounter)
            {
                pocetVzorku = 128;

                for(int j = 0; j < 4; j++)
                {
                    waveSamples[j] = new Int16[pocetVzorku];
                    waveSamples[j+4] = new Int16[pocetVzorku];
                }

                for(byte i = 0; i < 4;i++)
                {
                    dQ[i] = ba.read_float_BE();
                    rlQ[i] = ba.read_float_BE();
                    rcQ[i] = ba.read_float_BE();
                    regTimeStart[i] = ba.read_float_BE();
                    regTime[i] = ba.read_float_BE();
                }

                // Indexing KON, BAR and CHL right after construction relies on the new NovPFC
                // having those arrays in place.
                PFC = new NovPFC();


                for (byte j = 0; j < 2; j++)
                {
                    for (byte i = 0; i < 9; i++)
                    {
                        PFC.KON[j, i].typ = ba.read_u8();
                        PFC.KON[j, i].typ2 = ba.read_u8();
                        PFC.KON[j, i].phase = ba.read_u8();
                        PFC.KON[j, i].phase2 = ba.read_u8();
                        PFC.KON[j, i].gState = ba.read_u8();
                    }
                }
                for (byte i = 0; i < 4; i++)
                {
                    PFC.BAR[i].typ = ba.read_u8();
                    PFC.BAR[i].value = ba.read_u8();
                    PFC.BAR[i].value2 = ba.read_float_BE();
                    PFC.BAR[i].y = ba.read_u8();
                    PFC.BAR[i].gState = ba.read_u8();
                    PFC.BAR[i].gState2 = ba.read_u8();

                }
                PFC.BAR_Y = ba.read_u8();
                PFC.val_subtype = ba.read_u8();
                PFC.val_1 = ba.read_float_BE();
                PFC.val_2 = ba.read_float_BE();
                PFC.val_3 = ba.read_float_BE();
                PFC.val_3p = ba.read_float_BE();
                PFC.tmp1 = ba.read_float_BE();
                PFC.tmp2 = ba.read_float_BE();
                PFC.flags = ba.read_u8();
                PFC.Alarm = ba.read_u32_BE();
                PFC.AlarmSig = ba.read_u32_BE();
                PFC.AlarmAction = ba.read_u32_BE();
                PFC.RegMode = (int)ba.read_u32_BE();
                PFC.State = ba.read_u8();
                PFC.AvgRegTime = ba.read_u8();
                PFC.Reg_Time0 = ba.read_float_BE();
                PFC.Reg_Time1 = ba.read_float_BE();
                PFC.Reg_Time2 = ba.read_float_BE();
                PFC.Reg_Time3 = ba.read_float_BE();
                PFC.pwr3 = ba.read_float_BE();
                PFC.Outputs = (int)ba.read_u32_BE();
                PFC.Temp = ba.read_float_BE();
                PFC.CHL[0] = ba.read_float_BE();
                PFC.CHL[1] = ba.read_float_BE();
                PFC.CHL[2] = ba.read_float_BE();
            }
            // Each loop below reads a value only for phases the config word enables, so a disabled
            // phase consumes no bytes and its slot keeps 0.
            if (msgCfgInt.isActualData == true)
            {
                ushort tempu16;

                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        uLN[i] = ba.read_u16_BE();
                    }
                }
                // Line-to-line voltages cover only phases 0 to 2, so slot 3 of uLL is never read.
                for (byte i = 0; i < 3; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        uLL[i] = ba.read_u16_BE();
                    }
                }
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        iL[i] = ba.read_u16_BE();
                    }
                }

                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        // Phase 3 maps to slot 4 (i = 3 gives index 4), and toByteArray uses the
                        // same mapping.
                        pwr[i != 3 ? i : 4] = ba.read_float_BE();
                    }
                }
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        pwrfh[i != 3 ? i : 4] = ba.read_float_BE();
                    }
                }

                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        var[i != 3 ? i : 4] = ba.read_float_BE();
                    }
                }
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        varfh[i != 3 ? i : 4] = ba.read_float_BE();
                    }
                }

                // 65535 becomes the 10000 marker; any other raw value is divided by 100, so 125
                // becomes 1.25.
                for (byte i = 0; i < 3; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        tempu16 = ba.read_u16_BE();
                        if (tempu16 == 65535) { pst[i] = 10000.0f; }
                        else { pst[i] = ((float)tempu16) / 100.0f; }
                    }
                }
                for (byte i = 0; i < 3; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        tempu16 = ba.read_u16_BE();
                        if (tempu16 == 65535) { plt[i] = 10000.0f; }
                        else { plt[i] = ((float)tempu16) / 100.0f; }
                    }
                }
                // Two words per enabled phase among 0 to 2 are consumed and discarded; toByteArray
                // writes zeros in their place.
                for (byte i = 0; i < 3; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        ba.read_u16_BE();
                        ba.read_u16_BE();
                    }
                }
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {    
                        uTHD[i] = ba.read_u16_BE();
                    }
                }
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        iTHD[i] = ba.read_u16_BE();
                    }
                }
            }

            // HarmonicCount must not exceed 64, the per-phase array length set by createArrays, or
            // the loops below throw IndexOutOfRangeException.
            sizeArray = msgCfgInt.HarmonicCount;

            if (msgCfgInt.isHarmonicVoltage)
            {
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        for (int j = 0; j < sizeArray; j++)
                        {
                            // Even j is always present; odd j only when isOdd is set. With
                            // HarmonicCount 8 and isOdd false, j = 0, 2, 4 and 6 are read, four
                            // words per phase.
                            if ((j % 2 == 0) || (((j % 2) == 1) && (msgCfgInt.isOdd == true)))
                            {
                                HsgU[i][j] = ba.read_u16_BE();
                            }
                        }
                    }
                }
            }
            if (msgCfgInt.isHarmonicCurrent == true)
            {
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        for (int j = 0; j < sizeArray; j++)
                        {
                            if ((j % 2 == 0) || (((j % 2) == 1) && (msgCfgInt.isOdd == true)))
                            {
                                HsgI[i][j] = ba.read_u16_BE();
                            }
                        }
                    }
                }
            }
            if (msgCfgInt.isHarmonicPhaseShift)
            {
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        for (int j = 0; j < sizeArray; j++)
                        {
                            if ((j % 2 == 0) || (((j % 2) == 1) && (msgCfgInt.isOdd == true)))
                            {
                                // The Int16 cast keeps phase-shift values signed; toByteArray
                                // casts them back to ushort.
                                FiHsgUI[i][j] = (Int16)ba.read_u16_BE();
                            }
                        }
                    }
                }
            }

            if (msgCfgInt.isInterharmonicVoltage == true)
            {
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        for (int j = 0; j < sizeArray; j++)
                        {
                            if ((j % 2 == 0) || (((j % 2) == 1) && (msgCfgInt.isOdd == true)))
                            {
                                IHsgU[i][j] = ba.read_u16_BE();
                            }
                        }
                    }
                }
            }

            if (msgCfgInt.isInterharmonicCurrent == true)
            {
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        for (int j = 0; j < sizeArray; j++)
                        {
                            if ((j % 2 == 0) || (((j % 2) == 1) && (msgCfgInt.isOdd == true)))
                            {
                                IHsgI[i][j] = ba.read_u16_BE();
                            }
                        }
                    }
                }
            }

            // The phasor block has a fixed 32 bytes: four magnitudes and four angles each for
            // voltage and current, independent of the phase flags.
            if (msgCfgInt.isPhasors == true)
            {
                for (int i = 0; i < 4; i++)
                {
                    Phasors.Uf[i] = ba.read_u16_BE();
                }
                for (int i = 0; i < 4; i++)
                {
                    Phasors.If[i] = ba.read_u16_BE();
                }
                for (int i = 0; i < 4; i++)
                {
                    Phasors.FiU[i] = (Int16)ba.read_u16_BE();
                }
                for (int i = 0; i < 4; i++)
                {
                    Phasors.FiI[i] = (Int16)ba.read_u16_BE();
                }

                // Only phasor slots 0 to 2 take part in the unbalance results; slot 3 is ignored.
                unbU = this.CalculateUnb(Phasors.FiU[0], Phasors.FiU[1], Phasors.FiU[2],
                    Phasors.Uf[0], Phasors.Uf[1], Phasors.Uf[2], false, 0);

                unbI = this.CalculateUnb(Phasors.FiI[0], Phasors.FiI[1], Phasors.FiI[2],
                    Phasors.If[0], Phasors.If[1], Phasors.If[2], false, 0);

                // The current phasors are measured against the phase-0 voltage angle, giving an
                // angle in degrees rather than a percentage.
                fiUnbI = this.CalculateUnb(Phasors.FiI[0], Phasors.FiI[1], Phasors.FiI[2],
                    Phasors.If[0], Phasors.If[1], Phasors.If[2], true, Phasors.FiU[0]);

                // HDO is read only inside the phasor branch, so a normalOverrangeValues buffer
                // without phasors leaves HDO unchanged.
                if(normalOverrangeValues == true)
                {
                    HDO[0, 0] = ba.read_float_BE();
                    HDO[0, 1] = ba.read_float_BE();
                    HDO[1, 0] = ba.read_float_BE();
                    HDO[1, 1] = ba.read_float_BE();
                    HDO[2, 0] = ba.read_float_BE();
                    HDO[2, 1] = ba.read_float_BE();
                }
            }
            else
            {
                // Without phasors, the derived values and all four phasor slots are zeroed so that
                // earlier results do not persist.
                unbU = 0;
                unbI = 0;
                fiUnbI = 0;

                for (int i = 0; i < 4; i++)
                {
                    Phasors.Uf[i] = 0;
                    Phasors.If[i] = 0;
                    Phasors.FiU[i] = 0;
                    Phasors.FiI[i] = 0;
                }
            }
            // The 3766-byte layout carries no calibration floats and gets fixed factors instead of
            // consuming bytes.
            if (vzorceKwFix)
            {
                KalibracniU = (0.034892045f);
                KalibracniI = (0.00034176253f);

            }
            else
            {
                // A nonzero top byte of the config word signals two calibration floats; for
                // example Value 0x01000000 reads them.
                if ((msgCfgInt.Value & 0xFF000000) != 0)
                {
                    KalibracniU = ba.read_float_BE();
                    KalibracniI = ba.read_float_BE();
                }
            }

            // This layout ends with ActMPX read again, overwriting the earlier value, and 512
            // auxiliary words, so no wave samples follow.
            if (terminalVerze == true)
            {
                ActMPX = ba.read_u8();
                PomocnaData = true;
                for (int i = 0; i < 512; i++)
                {
                    pomocnaData[i] = (Int16)ba.read_u16_BE();
                }
                return;
            }

            if (PomocnaData == true)
            {
                for (int i = 0; i < 512; i++)
                {
                    pomocnaData[i] = (Int16)ba.read_u16_BE();
                }
                // One extra word after the 512 auxiliary words is consumed and discarded.
                ba.read_u16_BE();
                return;
            }

            // Each of the eight channels is read only if enabled, with pocetVzorku samples, either
            // 64 or 128.
            for (byte j = 0; j < 8; j++)
            {
                if(msgCfgInt.isWavesamples(j) == true )
                {
                    for (int i = 0; i < pocetVzorku; i++)
                    {
                        waveSamples[j][i] = (Int16)ba.read_u16_BE();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the plain layout in the same order as fromByteArray, gated by the same config
        /// flags. It leaves out the navarSfg analog block, the PFC block, HDO and the auxiliary
        /// data, and it always writes 64 samples per enabled wave channel, so arrays of 128 samples
        /// are truncated.
        /// </summary>
        public override ByteArray toByteArray()
        {
            // The buffer has the fixed communication size, and the content written must fit within
            // it.
            ByteArray ba = new ByteArray((int)SmpDevice.CommBufLength);
            ba.counter = 0;

            ba.append_u32_BE(msgCfgInt.Value);
            ba.append_u8(configChange);
            ba.append_u16_BE(errCode);
            ba.append_u16_BE(flags);
            ba.append_u8(overfl);
            ba.append_u8(underfl);
            ba.append_u16_BE(inputOutput);

            ba.append_u16_BE(freq);
            ba.append_float_BE(analogValue);
            // iL[4] is placed in the header, matching the read order.
            ba.append_u16_BE(iL[4]);

            ba.append_u8((byte)ActMPX);
            // Placeholder for the header byte that fromByteArray reads and discards.
            ba.append_u8(0);
            ba.append_u8(phaseOrder);

            byte sizeArray;

            if (msgCfgInt.isActualData == true)
            {
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        ba.append_u16_BE(uLN[i]);
                    }
                }
                for (byte i = 0; i < 3; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        ba.append_u16_BE(uLL[i]);
                    }
                }
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        ba.append_u16_BE(iL[i]);
                    }
                }

                for(byte i = 0;i < 4;i++)
                {
                  if (msgCfgInt.isPhase(i) == true)
                  {
                    ba.append_float_BE(pwr[i != 3 ? i : 4]);
                  }
                }
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        ba.append_float_BE(pwrfh[i != 3 ? i : 4]);
                    }
                }

                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        ba.append_float_BE(var[i != 3 ? i : 4]);
                    }
                }
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        ba.append_float_BE(varfh[i != 3 ? i : 4]);
                    }
                }
                for (byte i = 0; i < 3; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        // The 10000 marker maps back to 65535; any other value is multiplied by
                        // 100 and truncated, so 1.25 becomes 125.
                        ba.append_u16_BE(pst[i] == 10000.0f ? (ushort)65535 : (ushort)(pst[i] * 100));
                    }
                }
                for (byte i = 0; i < 3; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        ba.append_u16_BE(plt[i] == 10000.0f ? (ushort)65535 : (ushort)(plt[i] * 100));
                    }
                }
                for (byte i = 0; i < 3; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        // Zeros fill the two words per phase that fromByteArray reads and
                        // discards.
                        ba.append_u16_BE(0);
                        ba.append_u16_BE(0);
                    }
                }
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        ba.append_u16_BE(uTHD[i]);
                    }
                }
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        ba.append_u16_BE(iTHD[i]);
                    }
                }
            }

            // The same even/odd and HarmonicCount limits as in fromByteArray apply, so both sides
            // agree on the block length.
            sizeArray = msgCfgInt.HarmonicCount;
            if (msgCfgInt.isHarmonicVoltage == true)
            {
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        for (int j = 0; j < sizeArray; j++)
                        {
                            if ((j % 2 == 0) || (((j % 2) == 1) && (msgCfgInt.isOdd == true)))
                            {
                                ba.append_u16_BE(HsgU[i][j]);
                            }
                        }
                    }
                }
            }
            if (msgCfgInt.isHarmonicCurrent == true)
            {
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        for (int j = 0; j < sizeArray; j++)
                        {
                            if ((j % 2 == 0) || (((j % 2) == 1) && (msgCfgInt.isOdd == true)))
                            {
                                ba.append_u16_BE(HsgI[i][j]);
                            }
                        }
                    }
                }
            }
            if (msgCfgInt.isHarmonicPhaseShift)
            {
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        for (int j = 0; j < sizeArray; j++)
                        {
                            if ((j % 2 == 0) || (((j % 2) == 1) && (msgCfgInt.isOdd == true)))
                            {
                                ba.append_u16_BE((ushort)FiHsgUI[i][j]);
                            }
                        }
                    }
                }
            }

            if (msgCfgInt.isInterharmonicVoltage == true)
            {
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        for (int j = 0; j < sizeArray; j++)
                        {
                            if ((j % 2 == 0) || (((j % 2) == 1) && (msgCfgInt.isOdd == true)))
                            {
                                ba.append_u16_BE(IHsgU[i][j]);
                            }
                        }
                    }
                }
            }

            if (msgCfgInt.isInterharmonicCurrent == true)
            {
                for (byte i = 0; i < 4; i++)
                {
                    if (msgCfgInt.isPhase(i) == true)
                    {
                        for (int j = 0; j < sizeArray; j++)
                        {
                            if ((j % 2 == 0) || (((j % 2) == 1) && (msgCfgInt.isOdd == true)))
                            {
                                ba.append_u16_BE(IHsgI[i][j]);
                            }
                        }
                    }
                }
            }

            if(msgCfgInt.isPhasors == true)
            {
                for(int i = 0; i < 4; i++)
                {
                    ba.append_u16_BE(Phasors.Uf[i]);
                }
                for (int i = 0; i < 4; i++)
                {
                    ba.append_u16_BE(Phasors.If[i]);
                }
                for (int i = 0; i < 4; i++)
                {
                    ba.append_u16_BE((ushort)Phasors.FiU[i]);
                }
                for (int i = 0; i < 4; i++)
                {
                    ba.append_u16_BE((ushort)Phasors.FiI[i]);
                }
            }

            // Calibration floats follow the same top-byte rule as the read path; nothing here
            // records the fixed-constant layout.
            if ((msgCfgInt.Value & 0xFF000000) != 0)
            {
                ba.append_float_BE(KalibracniU);
                ba.append_float_BE(KalibracniI);
            }

            for (byte j = 0; j < 8; j++)
            {
                if (msgCfgInt.isWavesamples(j) == true)
                {
                    // Exactly 64 samples per enabled channel, so waveSamples arrays must hold at
                    // least 64 entries.
                    for (int i = 0; i < 64; i++)
                    {
                        ba.append_u16_BE((ushort)waveSamples[j][i]);
                    }
                }
            }

            // ba.counter, the number of bytes appended, is passed as the length for the returned
            // buffer.
            return new ByteArray(ba.bytes, 0, ba.counter);
        }
    }
}
