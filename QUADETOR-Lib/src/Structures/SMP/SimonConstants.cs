/*
 * Maps the SMP instrument's 512-byte calibration table to typed properties and back. fromByteArray
 * moves the ByteArray cursor to fixed offsets and reads big-endian fields section by section: the
 * device number, fourteen 16-bit calibration words, the calibration time, a float block of offsets
 * and 50/60 Hz corrections followed by flag words and Flex range constants, and finally device
 * type, hardware version and the 32-bit code. toByteArray writes the same fields to the same
 * offsets into a table prefilled with 0xFF and finishes with genCrc, so the two methods must keep
 * identical offsets, order and widths. The float lists are allocated by fromByteArray and indexed
 * by toByteArray, so an instance built with the parameterless constructor needs them set before it
 * is serialised.
 */
using System;
using System.Collections.Generic;
using QUADETOR.Types;
using DevExpress.Xpo;
using QUADETOR.Lib;

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Kalibrační konstanty přístroje SMP
    /// </summary>
	[Serializable]
    [NonPersistent]
    public class SimonConstants : QuadetorStructure
    {

        /// <summary>
        /// Byte offsets inside the table: 0x14 device type, 0x16 hardware version, 0x18 device
        /// number, 0x20..0x3B the fourteen 16-bit calibration words, and 0xFE..0x1BC the float,
        /// flag and Flex block. Every value of 16 bits or more is read and written big-endian.
        /// </summary>
        private const int DEVICE_TYPE_ADR = 0x14;    // device type v Hex
        private const int DEVICE_HW_VERSION = 0x16;  
        private const int DEVICE_NR_ADR = 0x18;      // adresa v Bytearray - modkus
        private const int CAL_UI_ADR = 0x20;         // adresa napetovych a proudovych konstant SIMON od 32 Bytu  UI =0x20
        private const int CAL_HARM_ADR = 0xfe;       // Adr. harmonicich konstant 254 Byte - od verze 7seg 4101 ( 1041 029 R6) + Hsg Fi kalibrace
        private const int TABLE_CRC_ADR = 0x1fe;     // Simon CRC je na adresu 510
        /// <summary>
        /// fromByteArray reads as far as 0x1BC, so its input must be at least that long.
        /// toByteArray allocates the full 512 bytes, and the highest field it writes stays below
        /// the CRC position 0x1FE.
        /// </summary>
        private const int CALIBR_TABLE_SIZE = 0x200; // Simon celkova velikost tabulky 512 byte

        /// <summary>
        /// 0x40 + 0x04 = 0x44; the 32-bit code occupies 0x44..0x47, after the calibration words end
        /// at 0x3B.
        /// </summary>
        private const int SMP_PLUS_CODE = 0x40 + 0x04;    // KURSOR - PRO SmP+64 a SMP2 - UDAJE O KODU, pomocny adresar pro primou USB komunikaci s PC - 7seg firmware 4101
        /// <summary>
        /// 0x40 + 0x0C = 0x4C; the 64-bit time occupies 0x4C..0x53, clear of the code at
        /// 0x44..0x47.
        /// </summary>
        private const int CAL_DATE_TIME = 0x40 + 0x0C; // datum kalibrace

        /// <summary>
        /// Leaves every number at zero and every float list null. The KalibrovanoNa and korekceHarm
        /// lists must be assigned before toByteArray is called on such an instance.
        /// </summary>
        public SimonConstants()
        {            
        }

        /// <summary>
        /// Hands the XPO session to the base, then parses ba at once, so the properties hold the
        /// table contents as soon as construction returns.
        /// </summary>
        public SimonConstants(ByteArray byteArray, Session session) : base(session)
        {
            fromByteArray(byteArray);
        }

        /// <summary>
        /// Same parsing as the session overload, but no session is passed to the base.
        /// </summary>
        public SimonConstants(ByteArray ba)
        {
            fromByteArray(ba);
        }

        #region Parametry popisujici firmware module simon


        /// <summary>
        /// cislo zarizeni v adrese DEVICE_NR_ADR
        /// </summary>
        public UInt16 deviceNo
        {
            get { return _deviceNo; }
            set { _deviceNo = value; }
        }
        private UInt16 _deviceNo;

        /// <summary>
        /// kalibracni konstanta z extrene SMU
        /// </summary>
        public Int16 calU1_1
        {
            get { return _calU1_1; }
            set { _calU1_1 = value; }
        }
        private Int16 _calU1_1;

        /// <summary>
        /// kalibracni konstanta z extrene SMU
        /// </summary>
        public Int16 calU2_1
        {
            get { return _calU2_1; }
            set { _calU2_1 = value; }
        }
        private Int16 _calU2_1;

        /// <summary>
        /// kalibracni konstanta z extrene SMU
        /// </summary>
        public Int16 calU3_1
        {
            get { return _calU3_1; }
            set { _calU3_1 = value; }
        }
        private Int16 _calU3_1;

        /// <summary>
        /// kalibracni konstanta z extrene SMU
        /// </summary>
        public Int16 calUn_1
        {
            get { return _calUn_1; }
            set { _calUn_1 = value; }
        }
        private Int16 _calUn_1;

        /// <summary>
        /// kalibracni konstanta z extrene SMU
        /// </summary>
        public Int16 calU1_2
        {
            get { return _calU1_2; }
            set { _calU1_2 = value; }
        }
        private Int16 _calU1_2;

        /// <summary>
        /// kalibracni konstanta z extrene SMU
        /// </summary>
        public Int16 calU2_2
        {
            get { return _calU2_2; }
            set { _calU2_2 = value; }
        }
        private Int16 _calU2_2;

        /// <summary>
        /// kalibracni konstanta z extrene SMU
        /// </summary>
        public Int16 calU3_2
        {
            get { return _calU3_2; }
            set { _calU3_2 = value; }
        }
        private Int16 _calU3_2;

        /// <summary>
        /// kalibracni konstanta z extrene SMU
        /// </summary>
        public Int16 calUn_2
        {
            get { return _calUn_2; }
            set { _calUn_2 = value; }
        }
        private Int16 _calUn_2;

        /// <summary>
        /// kalibracni konstanta z extrene SMU
        /// </summary>
        public Int16 calI1
        {
            get { return _calI1; }
            set { _calI1 = value; }
        }
        private Int16 _calI1;

        /// <summary>
        /// kalibracni konstanta z extrene SMU
        /// </summary>
        public Int16 calI2
        {
            get { return _calI2; }
            set { _calI2 = value; }
        }
        private Int16 _calI2;

        /// <summary>
        /// kalibracni konstanta z extrene SMU
        /// </summary>
        public Int16 calI3
        {
            get { return _calI3; }
            set { _calI3 = value; }
        }
        private Int16 _calI3;

        /// <summary>
        /// kalibracni konstanta z extrene SMU
        /// </summary>
        public Int16 calIn
        {
            get { return _calIn; }
            set { _calIn = value; }
        }
        private Int16 _calIn;

        /// <summary>
        /// analog factor pro firmware do N4101
        /// </summary>
        public UInt16 kAnal
        {
            get { return _kAnal; }
            set { _kAnal = value; }
        }
        private UInt16 _kAnal;

        /// <summary>
        /// analog factor pro firmware do N4101
        /// </summary>
        public UInt16 qAnal
        {
            get { return _qAnal; }
            set { _qAnal = value; }
        }
        private UInt16 _qAnal;

        public List<UInt16> calHarmU
        {
            get
            {
                // Built lazily: the first get after construction, or after null was assigned,
                // creates 64 zero entries (two bytes each, 128 bytes of data).
                if (_calHarmU == null)
                {
                    _calHarmU = new List<UInt16>(64); // buffer pro 128 bytu mereni harmonickych
                    for (int i = 0; i < 64; i++)
                    {
                        // Goes through the property, which returns the list just stored in
                        // _calHarmU, so the getter does not re-enter this block.
                        calHarmU.Add(0);
                    }
                }
                return _calHarmU;
            }
            // Null may be assigned; the next get then builds a fresh list of 64 zeros.
            set { _calHarmU = value; }
        }
        /// <summary>
        /// kalibracni konstanty pro harmonicke, dva bajty jednoho vzorku, rozdeleno do jednotlivych pole
        /// </summary>
        private List<UInt16> _calHarmU;

        /// <summary>
        /// kalibracni konstanty pro harmonicke, dva bajty jednoho vzorku, rozdeleno do jednotlivych pole
        /// </summary>
        public List<UInt16> calHarmI
        {
            get
            {
                if (_calHarmI == null)
                {
                    // Same lazy rule as calHarmU: 64 zero entries on the first get and after a
                    // null assignment.
                    _calHarmI = new List<UInt16>(64); // buffer pro 128 bytu mereni harmonickych
                    for (int i = 0; i < 64; i++)
                    {
                        calHarmI.Add(0);
                    }
                }
                return _calHarmI;
            }
            set { _calHarmI = value; }
        }
        private List<UInt16> _calHarmI;
        #endregion

        #region Hodnoty vyjma ze zarizeni

        /// <summary>
        /// Nastavené offsety, ohlášené z extSMU sigma3
        /// </summary>
        public List<float> KalibrovanoNaU { get; set; }

        /// <summary>
        /// Nastavené offsety, ohlášené z extSMU sigma3
        /// </summary>
        public List<float> KalibrovanoNaI { get; set; }

        /// <summary>
        /// Nastavené hodnoty pro kaliburu Udc, vyhlášené z extSMU
        /// </summary>
        public float KalibracniU { get; set; }

        /// <summary>
        /// Nastavené hodnoty pro kaliburu Idc, vyhlášené z extSMU
        /// </summary>
        public float KalibracniI { get; set; }


        public float korekceF_k_U_50 { get; set; }

        public float korekceF_q_U_50 { get; set; }

        public float korekceF_k_I_50 { get; set; }

        public float korekceF_q_I_50 { get; set; }

        public float korekceF_k_U_60 { get; set; }

        public float korekceF_q_U_60 { get; set; }

        public float korekceF_k_I_60 { get; set; }

        public float korekceF_q_I_60 { get; set; }

        /// <summary>
        /// hodnota 1..5 regulační korekce amplitudy harmonických U v závislosti na frekvenci
        /// </summary>
        public List<float> korekceHarmU_50 { get; set; }

        /// <summary>
        /// hodnota 1..5 regulační korekce amplitudy harmonických I v závislosti na frekvenci
        /// </summary>
        public List<float> korekceHarmI_50 { get; set; }

        /// <summary>
        /// hodnota 1..5 regulační korekce amplitudy harmonických U v závislosti na frekvenci
        /// </summary>
        public List<float> korekceHarmU_60 { get; set; }

        /// <summary>
        /// hodnota 1..5 regulační korekce amplitudy harmonických I v závislosti na frekvenci
        /// </summary>
        public List<float> korekceHarmI_60 { get; set; }

        /// <summary>
        /// bit flag, co je kalibrovane
        /// 
        /// 15, 14, 13, 12, 11, 10,  9,  8,  7,  6,  5,  4,  3,  2,  1,  0
        /// 0, 0, 0, 0, 0, I4, I3, I2, I1, U4, U3, U2, U1, S4, S3, S2, S1
        /// </summary>
        public UInt16 Kalibrovano { get; set; }

        /// <summary>
        /// bit 0-7 hsg fi faze 1 až 4, bity 8,9,10 kalibroval snímač vzorek_50 napětí
        /// </summary>
        public UInt16 KHsgFi { get; set; }

        public DateTime CalibrationTime
        {
            get
            {
                // Converts the stored millisecond count on every get. fromByteArray and
                // toByteArray use the raw field instead, so the eight table bytes round-trip
                // unchanged whatever this conversion does.
                return QUADETORTime.milisecondsToTime(_CalibrationTime);
            }
            set
            {
                _CalibrationTime = QUADETORTime.timeToMiliseconds(value);
            }
        }

        /// <summary>
        /// Raw 64-bit value exactly as read from offset 0x4C; only the CalibrationTime property
        /// converts it.
        /// </summary>
        private ulong _CalibrationTime;
        #endregion

        #region Parametry hardware

        public Int16 Flex_Constants_I1_Range_100 { get; set; }

        public Int16 Flex_Constants_I1_Range_300 { get; set; }

        public Int16 Flex_Constants_I1_Range_1000 { get; set; }

        public Int16 Flex_Constants_I1_Range_3000 { get; set; }


        public Int16 Flex_Constants_I2_Range_100 { get; set; }

        public Int16 Flex_Constants_I2_Range_300 { get; set; }

        public Int16 Flex_Constants_I2_Range_1000 { get; set; }

        public Int16 Flex_Constants_I2_Range_3000 { get; set; }


        public Int16 Flex_Constants_I3_Range_100 { get; set; }

        public Int16 Flex_Constants_I3_Range_300 { get; set; }

        public Int16 Flex_Constants_I3_Range_1000 { get; set; }

        public Int16 Flex_Constants_I3_Range_3000 { get; set; }


        public Int16 Flex_Constants_I4_Range_100 { get; set; }

        public Int16 Flex_Constants_I4_Range_300 { get; set; }

        public Int16 Flex_Constants_I4_Range_1000 { get; set; }

        public Int16 Flex_Constants_I4_Range_3000 { get; set; }


        public UInt16 Flex_Constants_sn { get; set; }

        public byte Flex_Constants_model { get; set; }

        /// <summary>
        /// Starts as CIdentification(0, 0). fromByteArray does not replace it; it only sets
        /// deviceType.
        /// </summary>
        private CIdentification _identifikation = new CIdentification(0, 0);
        public CIdentification identifikation
        {
            get
            {
                return _identifikation;
            }
            set
            {
                // Assigning identifikation copies its device type into deviceType. Assigning
                // deviceType directly leaves identifikation untouched, so the two values can
                // differ.
                _identifikation = value;
                deviceType = value.deviceType;
            }
        }

        public UInt16 deviceType
        {
            get
            {
                return _deviceType;
            }
            set
            {
                _deviceType = value;
            }
        }

        public UInt16 hardwareVersion
        {
            get
            {
                return _hardwareVersion;
            }
            set
            {
                _hardwareVersion = value;
            }
        }

        public UInt32 smpPlusCode
        {
            get
            {
                return _smpPlusCode;
            }
            set
            {
                _smpPlusCode = value;
            }
        }

        private UInt16 _deviceType;

        private UInt16 _hardwareVersion;

        private UInt32 _smpPlusCode;
        #endregion

        #region toByteArray / fromByteArray

        /// <summary>
        /// Each section first moves ba.counter to its fixed offset, so the sections do not depend
        /// on each other and their order here does not change the result. Within a section the
        /// fields are read back to back, so their order and widths must match toByteArray exactly.
        /// </summary>
        public override void fromByteArray(ByteArray ba)
        {
            ba.counter = DEVICE_NR_ADR;
            // Example: bytes 0x01 0x02 at 0x18 give deviceNo 258.
            this.deviceNo = ba.read_u16_BE();

            ba.counter = CAL_UI_ADR;
            // Each word is read unsigned and then reinterpreted as signed; for example, bytes 0xFF
            // 0x9C read as 65436 and become -100.
            this.calU1_1 = (Int16)ba.read_u16_BE();
            this.calU2_1 = (Int16)ba.read_u16_BE();
            this.calU3_1 = (Int16)ba.read_u16_BE();
            this.calUn_1 = (Int16)ba.read_u16_BE();
            this.calU1_2 = (Int16)ba.read_u16_BE();
            this.calU2_2 = (Int16)ba.read_u16_BE();
            this.calU3_2 = (Int16)ba.read_u16_BE();
            this.calUn_2 = (Int16)ba.read_u16_BE();
            this.calI1 = (Int16)ba.read_u16_BE();
            this.calI2 = (Int16)ba.read_u16_BE();
            this.calI3 = (Int16)ba.read_u16_BE();
            this.calIn = (Int16)ba.read_u16_BE();
            // kAnal and qAnal stay unsigned; together with the twelve signed words before them
            // they fill 0x20..0x3B.
            this.kAnal = ba.read_u16_BE();
            this.qAnal = ba.read_u16_BE();

            ba.counter = CAL_DATE_TIME;
            // Stored straight into the backing field, bypassing the CalibrationTime conversion.
            this._CalibrationTime = ba.read_u64_BE();

            ba.counter = CAL_HARM_ADR;
            // Fresh lists are created on every call, so parsing a second time replaces the earlier
            // values instead of appending to them.
            KalibrovanoNaU = new List<float>() { };
            KalibrovanoNaI = new List<float>() { };
            korekceHarmU_50 = new List<float>() { };
            korekceHarmI_50 = new List<float>() { };
            korekceHarmU_60 = new List<float>() { };
            korekceHarmI_60 = new List<float>() { };

            for (int i = 0; i < 4; i++)
            {
                KalibrovanoNaU.Add(ba.read_float_BE());
            }

            for (int i = 0; i < 4; i++)
            {
                KalibrovanoNaI.Add(ba.read_float_BE());
            }

            KalibracniU = ba.read_float_BE();
            KalibracniI = ba.read_float_BE();

            this.korekceF_k_U_50 = ba.read_float_BE();
            this.korekceF_q_U_50 = ba.read_float_BE();
            this.korekceF_k_I_50 = ba.read_float_BE();
            this.korekceF_q_I_50 = ba.read_float_BE();

            this.korekceF_k_U_60 = ba.read_float_BE();
            this.korekceF_q_U_60 = ba.read_float_BE();
            this.korekceF_k_I_60 = ba.read_float_BE();
            this.korekceF_q_I_60 = ba.read_float_BE();

            for (int i = 0; i < 5; i++)
            {
                korekceHarmU_50.Add(ba.read_float_BE());
            }

            for (int i = 0; i < 5; i++)
            {
                korekceHarmI_50.Add(ba.read_float_BE());
            }

            for (int i = 0; i < 5; i++)
            {
                korekceHarmU_60.Add(ba.read_float_BE());
            }

            for (int i = 0; i < 5; i++)
            {
                korekceHarmI_60.Add(ba.read_float_BE());
            }

            // The flag words follow the floats directly, at 0x196 and 0x198.
            this.Kalibrovano = ba.read_u16_BE();
            this.KHsgFi = ba.read_u16_BE();

            // Sixteen signed Flex constants, four ranges for each of I1..I4, occupy 0x19A..0x1B9.
            // The 16-bit serial follows at 0x1BA and the model byte at 0x1BC.
            this.Flex_Constants_I1_Range_100 = (Int16)ba.read_u16_BE();

            this.Flex_Constants_I1_Range_300 = (Int16)ba.read_u16_BE();

            this.Flex_Constants_I1_Range_1000 = (Int16)ba.read_u16_BE();

            this.Flex_Constants_I1_Range_3000 = (Int16)ba.read_u16_BE();

            this.Flex_Constants_I2_Range_100 = (Int16)ba.read_u16_BE();

            this.Flex_Constants_I2_Range_300 = (Int16)ba.read_u16_BE();

            this.Flex_Constants_I2_Range_1000 = (Int16)ba.read_u16_BE();

            this.Flex_Constants_I2_Range_3000 = (Int16)ba.read_u16_BE();

            this.Flex_Constants_I3_Range_100 = (Int16)ba.read_u16_BE();

            this.Flex_Constants_I3_Range_300 = (Int16)ba.read_u16_BE();

            this.Flex_Constants_I3_Range_1000 = (Int16)ba.read_u16_BE();

            this.Flex_Constants_I3_Range_3000 = (Int16)ba.read_u16_BE();

            this.Flex_Constants_I4_Range_100 = (Int16)ba.read_u16_BE();

            this.Flex_Constants_I4_Range_300 = (Int16)ba.read_u16_BE();

            this.Flex_Constants_I4_Range_1000 = (Int16)ba.read_u16_BE();

            this.Flex_Constants_I4_Range_3000 = (Int16)ba.read_u16_BE();

            this.Flex_Constants_sn = ba.read_u16_BE();

            this.Flex_Constants_model = ba.read_u8();

            // These fields lie before the device number in the table. Reading them last works
            // because the counter is set explicitly for each of them.
            ba.counter = DEVICE_TYPE_ADR;
            this.deviceType = ba.read_u16_BE();
            ba.counter = DEVICE_HW_VERSION;
            this.hardwareVersion = ba.read_u16_BE();
                        
            ba.counter = SMP_PLUS_CODE;
            this.smpPlusCode = ba.read_u32_BE();
        }

        /// <summary>
        /// Builds a new 512-byte table on each call. Every mapped field goes to the offset
        /// fromByteArray reads it from, but bytes this class does not map come back as 0xFF, not as
        /// their original values.
        /// </summary>
        public override ByteArray toByteArray()
        {
            ByteArray ba = new ByteArray(CALIBR_TABLE_SIZE);

            ba.counter = 0;
           
            // Prefills every byte with 0xFF, so offsets that no field covers, such as 0x00..0x13
            // and the gaps between sections, are left at 0xFF.
            for (UInt16 i = 0; i < ba.bytes.Length; i++)
            {
                ba.append_u8(i, 0xFF);
            }

            // The counter is set before each section, so the position left by the fill loop does
            // not matter.
            ba.counter = DEVICE_NR_ADR;
            ba.append_u16_BE(deviceNo);

            ba.counter = CAL_UI_ADR;
            ba.append_u16_BE(calU1_1);
            ba.append_u16_BE(calU2_1);
            ba.append_u16_BE(calU3_1);
            ba.append_u16_BE(calUn_1);
            ba.append_u16_BE(calU1_2);
            ba.append_u16_BE(calU2_2);
            ba.append_u16_BE(calU3_2);
            ba.append_u16_BE(calUn_2);
            ba.append_u16_BE(calI1);
            ba.append_u16_BE(calI2);
            ba.append_u16_BE(calI3);
            ba.append_u16_BE(calIn);
            ba.append_u16_BE(kAnal);
            ba.append_u16_BE(qAnal);

            ba.counter = CAL_DATE_TIME;
            // Writes back the raw millisecond value, so CalibrationTime round-trips exactly.
            ba.append_u64_BE(_CalibrationTime);

            ba.counter = CAL_HARM_ADR;
            // Indexing needs at least 4 entries in KalibrovanoNaU and KalibrovanoNaI and 5 in each
            // korekceHarm list. A null list throws NullReferenceException, fewer entries throw
            // ArgumentOutOfRangeException, and extra entries are ignored.
            for (int i = 0; i < 4; i++)
            {
                ba.append_float_BE(KalibrovanoNaU[i]);
            }
            for (int i = 0; i < 4; i++)
            {
                ba.append_float_BE(KalibrovanoNaI[i]);
            }

            ba.append_float_BE(KalibracniU);
            ba.append_float_BE(KalibracniI);

            ba.append_float_BE(korekceF_k_U_50);
            ba.append_float_BE(korekceF_q_U_50);
            ba.append_float_BE(korekceF_k_I_50);
            ba.append_float_BE(korekceF_q_I_50);

            ba.append_float_BE(korekceF_k_U_60);
            ba.append_float_BE(korekceF_q_U_60);
            ba.append_float_BE(korekceF_k_I_60);
            ba.append_float_BE(korekceF_q_I_60);

            for (int i = 0; i < 5; i++)
            {
                ba.append_float_BE(korekceHarmU_50[i]);
            }

            for (int i = 0; i < 5; i++)
            {
                ba.append_float_BE(korekceHarmI_50[i]);
            }

            for (int i = 0; i < 5; i++)
            {
                ba.append_float_BE(korekceHarmU_60[i]);
            }

            for (int i = 0; i < 5; i++)
            {
                ba.append_float_BE(korekceHarmI_60[i]);
            }

            // Flags, Flex constants, serial and model continue right after the floats, in the same
            // order fromByteArray reads them.
            ba.append_u16_BE(this.Kalibrovano);
            ba.append_u16_BE(this.KHsgFi);

            ba.append_u16_BE(this.Flex_Constants_I1_Range_100);

            ba.append_u16_BE(this.Flex_Constants_I1_Range_300);

            ba.append_u16_BE(this.Flex_Constants_I1_Range_1000);

            ba.append_u16_BE(this.Flex_Constants_I1_Range_3000);

            ba.append_u16_BE(this.Flex_Constants_I2_Range_100);

            ba.append_u16_BE(this.Flex_Constants_I2_Range_300);

            ba.append_u16_BE(this.Flex_Constants_I2_Range_1000);

            ba.append_u16_BE(this.Flex_Constants_I2_Range_3000);

            ba.append_u16_BE(this.Flex_Constants_I3_Range_100);

            ba.append_u16_BE(this.Flex_Constants_I3_Range_300);

            ba.append_u16_BE(this.Flex_Constants_I3_Range_1000);

            ba.append_u16_BE(this.Flex_Constants_I3_Range_3000);

            ba.append_u16_BE(this.Flex_Constants_I4_Range_100);

            ba.append_u16_BE(this.Flex_Constants_I4_Range_300);

            ba.append_u16_BE(this.Flex_Constants_I4_Range_1000);

            ba.append_u16_BE(this.Flex_Constants_I4_Range_3000);

            ba.append_u16_BE(this.Flex_Constants_sn);

            ba.append_u8(this.Flex_Constants_model);

            // The identification fields are written last, each at its own low offset.
            ba.counter = DEVICE_TYPE_ADR;

            ba.append_u16_BE(this.deviceType);
            ba.counter = DEVICE_HW_VERSION;
            ba.append_u16_BE(this.hardwareVersion);
            ba.counter = SMP_PLUS_CODE;
            ba.append_u32_BE(this.smpPlusCode);

            // Called last, after every field is already in place in the table.
            ba.genCrc();
            return ba;
        }


        #endregion
    }
}
