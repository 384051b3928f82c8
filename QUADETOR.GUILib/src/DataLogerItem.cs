/*
 * Decodes one 8-byte data-logger entry, either an event record or a pointer record, and exposes
 * its fields as display strings. The constructor decodes the bytes once and computes the checksum
 * fields. SetTime is called with a shared running time and flag so each record can get an
 * estimated start time. CalcT is also used by ActDataAFR to turn a 16-bit ADC reading into °C.
 */
using System;
using System.Collections.Generic;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace QUADETOR.GUILib
{
    public class DataLogerItem
    {
        private byte Typ;
        private TimeSpan _Duration;
        private float Temp;
        private DateTime _EstTime = DateTime.MinValue;
        private byte[] Data;
        private int _index;

        /// <summary>
        /// For an event record these hold the computed and stored 8-bit sums; for a pointer record
        /// they hold 4-bit nibble values.
        /// </summary>
        internal byte SUMcalc;
        internal byte SUMData;
        internal byte ErrCnt;
        internal byte cykl;
        
        public string TypStr
        {
            get {
                // Pointer records show only their index; every other property depends on Typ,
                // which stays 0 for them.
                if (pointer > -1)
                {
                    return global::Resources.GlobalTR.Pointer + ": " + pointer;
                }
                else
                {
                    switch (Typ >> 5) {
                        case 0:
                            {
                                string s = global::Resources.GlobalTR.MicrocontrollerStart;
                                // For a start record, the low five bits carry the reset source and
                                // use the same codes as ActDataAFR.ResetSource.
                                switch (Typ & 0x1f) {
                                    case 0: return s + ": No reset ~!!!";
                                    case 1: return s + ": Power-on reset (" + global::Resources.GlobalTR.NormalStart + ")";
                                    case 2: return s + ": External reset (" + global::Resources.GlobalTR.AfterProgramming + ")";
                                    case 4: return s + ": Brown-out reset (" + global::Resources.GlobalTR.NormalStart + ")";
                                    case 5: return s + ": Power-on + Brown-out reset";
                                    case 8: return s + ": Watchdog reset (" + global::Resources.GlobalTR.AbnormalSituation + ")";
                                    default: return s;
                                }
                            }
                        case 1: return global::Resources.GlobalTR.NormalSystemVoltage;
                        case 2: return global::Resources.GlobalTR.Activation;
                        case 3: return global::Resources.GlobalTR.DCActivation;
                        case 4: return global::Resources.GlobalTR.Overtemperature;
                        case 5: return global::Resources.GlobalTR.LowSystemVoltage;
                        case 7: if (Typ >= 254) return global::Resources.GlobalTR.TopOfRecord; else return global::Resources.GlobalTR.OffLowMikrocontrolerSupplyVoltage;
                        default: return "N/A";
                    }
                }
            }
        }
        public string EstTime
        {
            get {
                // Empty until SetTime has stored an estimate; the "F" format is the culture's full
                // date and long time pattern.
                return (_EstTime != DateTime.MinValue) ? _EstTime.ToString("F") : "";
            }
        }
        public string Duration
        {
            get { return TimeSpanToStr(_Duration); }
        }
        /// <summary>
        /// TimeSpan.ToString writes seven fraction digits when the fraction is non-zero; cutting
        /// four leaves milliseconds, e.g. 00:00:01.5000000 becomes 00:00:01.500.
        /// </summary>
        private string TimeSpanToStr(TimeSpan ts)
        {
            var ds = ts.ToString();
            if (ts.Ticks % 10000000 != 0) //10 000000 = sec, 10000 = ms
                return ds.Remove(ds.Length - 4); // short version not to show us (micro secs)
            else
                return ds;
        }

        public string Temperature
        {
            get { return QUADETORConvert.DoubleToString(Temp, 3); }
        }
        public string MinimalResistence
        {
            get
            {
                var typ5 = Typ >> 5;
                // The low five bits are returned only for groups 2 and 3; other groups give an
                // empty string.
                return (typ5 == 2 || typ5 == 3) ? (Typ & 0x1f).ToString() : ""; // 2 = Activation, 3 = DC Activation
            }
        }
        public string VoltageLevel
        {
            get
            {
                var typ5 = Typ >> 5;
                return (typ5 == 5 || (typ5 == 7 && Typ < 254)) ? (Typ & 0x1f).ToString() : ""; // 5 = auto activation (0x20-0x3f); 7 = (0xe0-0xff)
            }
        }
        public bool TopRecord
        {
            // Only 254 is true here, although TypStr also labels 255 as top of record.
            get { return Typ == 254; }
        }

        public int Index
        {
            get { return _index; }
        }
        public string DataS
        {
            get { return new ByteArray(Data).toHexString(); }
        }
        public string SUM
        {
            get {return "0x" + SUMcalc.ToString("X2"); }
        }

        /// <summary>
        /// Stays -1 for event records; TypStr uses any value above -1 to mark a pointer record.
        /// </summary>
        internal int pointer = -1;
        public DataLogerItem(byte[] data, int index, bool pointer)
        {
            _index = index;
            this.Data = data;
            if (pointer)
            {
                // Big-endian word minus 8, divided by the 8-byte record size; e.g. 0x0048 = 72
                // gives 8.
                this.pointer = ((this.Data[0] << 8 | this.Data[1]) - 8)/8;
                SUMData = (byte)((this.Data[2] & 0xf0) >> 4);
                // XOR of the four nibbles of bytes 0 and 1, compared in size with the high nibble
                // of byte 2.
                SUMcalc = (byte)((this.Data[0] >>4) ^ ((this.Data[0])&0xf) ^ (this.Data[1] >> 4) ^ ((this.Data[1]) & 0xf));
                ErrCnt = (byte)(this.Data[2] & 0xf);
                cykl = this.Data[3];
            }
            else
            {
                this.Typ = this.Data[0];
                // Bytes 1..3 are whole seconds and bytes 4..5 are a fraction in 1/10800 s; e.g. a
                // fraction of 5400 adds 5,000,000 ticks, which is 0.5 s.
                this._Duration = new TimeSpan(((this.Data[1] << 16) | (this.Data[2] << 8) | (this.Data[3])) * 10000000L + ((this.Data[4] << 8) | (this.Data[5])) * 10000000L / 10800);
                // Only one ADC byte is stored, so it is shifted up to the 16-bit range that CalcT
                // expects.
                Temp = CalcT((this.Data[6]) << 8);
                SUMData = this.Data[7];
                int calc = 170 + this.Data[0] + this.Data[1] + this.Data[2] + this.Data[3] + this.Data[4] + this.Data[5] + this.Data[6];
                // Seed 170 plus bytes 0..6, with the carry folded back in; e.g. a byte sum of 100
                // gives 270 = 0x10E, so 0x0E + 1 = 15.
                SUMcalc = (byte)((calc & 0xff) + (calc >> 8));
            }
        }

        /// <summary>
        /// Turns a 16-bit ADC reading of an NTC against a 2 kΩ pull-up into °C using the
        /// B-parameter equation.
        /// </summary>
        public static float CalcT(int U)
        {
            float R25 = 10000.0f;  // [R] resistance of NTC 25°C
            float Rk = 2000.0f;    // [R] pull-up resistor
            float B = 4300.0f;     // NTC B-factor
            float max = 65536.0f;     // Max value  from ADC 
            float T25 = 25.0f + 273.15f;   // [K] 25°C as K

            // For example, U = 54613 gives 65536 / U ≈ 1.2, so Rt ≈ 2000 / 0.2 = 10000 Ω = R25,
            // and the result is about 25 °C.
            float Rt = Rk / (max / U - 1);         // [R] Thermistance's resistance

            float Tk = (T25 * B) / (B + T25 * (float)(Math.Log(Rt) - Math.Log(R25)));       // [K]	Temp: K

            return Tk - 273.15f;     // [°C]
        }
        /// <summary>
        /// Moves the shared time t back by this record's duration and stores the result as the
        /// estimate when setTime is true. A start record, group 0, still gets its own estimate, but
        /// it clears the flag, so later calls that share it store none.
        /// </summary>
        public void SetTime(ref DateTime t, ref bool setTime)
        {
            t = t.Subtract(_Duration);
            _EstTime = setTime ? t : DateTime.MinValue;
            if(Typ>>5==0)
                setTime = false;
        }
    }
}
