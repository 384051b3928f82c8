/*
 * Holds one decoded measurement frame of 90 or 94 big-endian bytes; the 94-byte form adds the
 * fourth current. fromByteArray stores raw values through the plain setters. The getters ending in
 * C derive display values from those raw values: floats go through QUADETORConvert.DbToFloat, and
 * 16-bit values are divided by 100 or 10000, with Int16.MinValue and Int16.MaxValue mapped to
 * negative infinity. Apparent power, power factors and the summed totals are built from other C
 * getters. toByteArray always writes the 94-byte form.
 */
using DevExpress.Xpo;
using QUADETOR.Types;
using System;


namespace QUADETOR.Structures.SML_M_N
{
    [NonPersistent]
    public class SmlmnAllActData : QuadetorStructure
    {
        /// <summary>
        /// These backing fields hold raw values. The floats hold what OsetriFloat returned on read,
        /// and the Int16 fields hold unscaled integers that the C getters divide later.
        /// </summary>
        float _uLN1;
        float _uLN2;
        float _uLN3;

        float _uLL1;
        float _uLL2;
        float _uLL3;

        float _p1;
        float _p2;
        float _p3;

        float _var1;
        float _var2;
        float _var3;

        float _i1;
        float _i2;
        float _i3;
        float _i4;

        Int16 _fi1;
        Int16 _fi2;
        Int16 _fi3;

        Int16 _uTHD1;
        Int16 _uTHD2;
        Int16 _uTHD3;

        Int16 _iTHD1;
        Int16 _iTHD2;
        Int16 _iTHD3;

        Int16 _uTHDA1;
        Int16 _uTHDA2;
        Int16 _uTHDA3;

        Int16 _temperature;
        Int16 _frequency;

        byte _CFGChng;
        byte _ErrStat;

        [NonPersistent]
        public SmlmnConfig confN;

        /// <summary>
        /// Constructors that take a buffer parse it immediately. Those that take a Session hand it
        /// to the XPO base first.
        /// </summary>
        public SmlmnAllActData(Session session) : base(session) { }
        public SmlmnAllActData(ByteArray structure)
        {
            this.fromByteArray(structure);
        }

        public SmlmnAllActData() { }

        public SmlmnAllActData(ByteArray structure, SmlmnConfig conf) {
            confN = conf;
            this.fromByteArray(structure);            
        }
        public SmlmnAllActData(ByteArray structure, SmlmnConfig conf, Session session) : base(session) {
            confN = conf;
            this.fromByteArray(structure);
        }

        public override void fromByteArray(ByteArray structure)
        {
            // Only 90 or 94 bytes are accepted. Fifteen floats (60 bytes), fourteen Int16 values
            // (28 bytes) and two single bytes make 90, and the optional i4 float adds 4.
            ByteArray.checkNullAndLength(structure, "SmlmnAllActdata", new int[] { 90, 94 });
            structure.counter = 0;
            // Frame length alone decides whether i4 is present. Because i4 sits right after i3,
            // every later field is 4 bytes further on in the 94-byte form.
            bool eiEx = (structure.bytes.Length == 94);
            // Each float is read big-endian and then passed through QUADETORConvert.OsetriFloat
            // before it is stored.
            this.uLN1 = QUADETORConvert.OsetriFloat(structure.read_float_BE());
            this.uLN2 = QUADETORConvert.OsetriFloat(structure.read_float_BE());
            this.uLN3 = QUADETORConvert.OsetriFloat(structure.read_float_BE());

            this.i1 = QUADETORConvert.OsetriFloat(structure.read_float_BE());
            this.i2 = QUADETORConvert.OsetriFloat(structure.read_float_BE());
            this.i3 = QUADETORConvert.OsetriFloat(structure.read_float_BE());
            // Without i4 on the wire, NaN is passed to OsetriFloat instead of reading. The counter
            // does not advance, so the next read starts at uLL1.
            this.i4 = QUADETORConvert.OsetriFloat(eiEx ? structure.read_float_BE() : float.NaN);

            this.uLL1 = QUADETORConvert.OsetriFloat(structure.read_float_BE());
            this.uLL2 = QUADETORConvert.OsetriFloat(structure.read_float_BE());
            this.uLL3 = QUADETORConvert.OsetriFloat(structure.read_float_BE());

            this.p1 = QUADETORConvert.OsetriFloat(structure.read_float_BE());
            this.p2 = QUADETORConvert.OsetriFloat(structure.read_float_BE());
            this.p3 = QUADETORConvert.OsetriFloat(structure.read_float_BE());

            // The 16-bit values are stored unscaled; each matching C getter applies its divisor
            // and the sentinel check.
            this.fi1 = structure.read_s16_BE();
            this.fi2 = structure.read_s16_BE();
            this.fi3 = structure.read_s16_BE();

            this.uTHD1 = structure.read_s16_BE();
            this.uTHD2 = structure.read_s16_BE();
            this.uTHD3 = structure.read_s16_BE();

            this.iTHD1 = structure.read_s16_BE();
            this.iTHD2 = structure.read_s16_BE();
            this.iTHD3 = structure.read_s16_BE();

            this.uTHDA1 = structure.read_s16_BE();
            this.uTHDA2 = structure.read_s16_BE();
            this.uTHDA3 = structure.read_s16_BE();

            // On the wire the var values come after the four THD groups, not next to the p values
            // they are declared with. toByteArray keeps this same position.
            this.var1 = QUADETORConvert.OsetriFloat(structure.read_float_BE());
            this.var2 = QUADETORConvert.OsetriFloat(structure.read_float_BE());
            this.var3 = QUADETORConvert.OsetriFloat(structure.read_float_BE());

            this.temperature = structure.read_s16_BE();
            this.frequency = structure.read_s16_BE();

            // These are the last two bytes of either frame form. ErrStat feeds the flag getters
            // further down.
            this.CFGChng = structure.read_u8();
            this.ErrStat = structure.read_u8();
        }
        /// <summary>
        /// These setters assign the backing field directly. They do not use the SetPropertyValue
        /// call that temperature and the properties after it use.
        /// </summary>
        public float uLN1
        {
            get { return _uLN1; }
            set {
                _uLN1 = value;
            }
        }
        public float uLN2
        {
            get { return _uLN2; }
            set {
                _uLN2 = value;
            }
        }
        public float uLN3
        {
            get { return _uLN3; }
            set {
                _uLN3 = value;
            }
        }

        public float uLL1
        {
            get { return _uLL1; }
            set {
                _uLL1 = value;
            }
        }
        public float uLL2
        {
            get { return _uLL2; }
            set {
                _uLL2 = value;
            }
        }
        public float uLL3
        {
            get { return _uLL3; }
            set {
                _uLL3 = value;
            }
        }

        public float p1
        {
            get { return _p1; }
            set {
                _p1 = value;
            }
        }
        public float p2
        {
            get { return _p2; }
            set {
                _p2 = value;
            }
        }
        public float p3
        {
            get { return _p3; }
            set {
                _p3 = value;
            }
        }

        public float var1
        {
            get { return _var1; }
            set {
                _var1 = value;
            }
        }
        public float var2
        {
            get { return _var2; }
            set {
                _var2 = value;
            }
        }
        public float var3
        {
            get { return _var3; }
            set {
                _var3 = value;
            }
        }

        public float i1
        {
            get { return _i1; }
            set {
                _i1 = value;
            }
        }
        public float i2
        {
            get { return _i2; }
            set {
                _i2 = value;
            }
        }
        public float i3
        {
            get { return _i3; }
            set {
                _i3 = value;
            }
        }
        public float i4
        {
            get { return _i4; }
            set {
                _i4 = value;
            }
        }

        public short fi1
        {
            get { return _fi1; }
            set {
                _fi1 = value;
            }
        }
        public short fi2
        {
            get { return _fi2; }
            set {
                _fi2 = value;
            }
        }
        public short fi3
        {
            get { return _fi3; }
            set {
                _fi3 = value;
            }
        }

        public short uTHD1
        {
            get { return _uTHD1; }
            set {
                _uTHD1 = value;
            }
        }
        public short uTHD2
        {
            get { return _uTHD2; }
            set {
                _uTHD2 = value;
            }
        }
        public short uTHD3
        {
            get { return _uTHD3; }
            set {
                _uTHD3 = value;
            }
        }

        public short iTHD1
        {
            get { return _iTHD1; }
            set {
                _iTHD1 = value;
            }
        }
        public short iTHD2
        {
            get { return _iTHD2; }
            set {
                _iTHD2 = value;
            }
        }
        public short iTHD3
        {
            get { return _iTHD3; }
            set {
                _iTHD3 = value;
            }
        }

        public short uTHDA1
        {
            get { return _uTHDA1; }
            set {
                _uTHDA1 = value;
            }
        }
        public short uTHDA2
        {
            get { return _uTHDA2; }
            set {
                _uTHDA2 = value;
            }
        }
        public short uTHDA3
        {
            get { return _uTHDA3; }
            set {
                _uTHDA3 = value;
            }
        }

        /// <summary>
        /// From here on, setters go through XPO's SetPropertyValue, which stores the value under
        /// the given property name.
        /// </summary>
        public Int16 temperature {
            get { return _temperature; }
            set { SetPropertyValue<Int16>("temperature", ref _temperature, value); } // -327.68..327.67 °C
        }
        public Int16 frequency {
            get { return _frequency; }
            set { SetPropertyValue<Int16>("frequency", ref _frequency, value); }
        }

        [NonPersistent]
        public byte CFGChng
        {
            get { return _CFGChng; }
            set { SetPropertyValue<byte>("CFGChng", ref _CFGChng, value); }
        }
        public byte ErrStat
        {
            get { return _ErrStat; }
            set { SetPropertyValue<byte>("ErrStat", ref _ErrStat, value); }
        }
        /// <summary>
        /// Each C getter passes the stored float through QUADETORConvert.DbToFloat on every call;
        /// nothing is cached.
        /// </summary>
        [QuantityDescript("ULN1", "V", "U")]
        public float uLN1C
        {
            get { return (QUADETORConvert.DbToFloat(_uLN1)); }
        }
        [QuantityDescript("ULN2", "V", "U")]
        public float uLN2C
        {
            get { return (QUADETORConvert.DbToFloat(_uLN2)); }
        }
        [QuantityDescript("ULN3", "V", "U")]
        public float uLN3C
        {
            get { return (QUADETORConvert.DbToFloat(_uLN3)); }
        }

        [QuantityDescript("ULL1", "V", "U")]
        public float uLL1C
        {
            get { return (QUADETORConvert.DbToFloat(_uLL1)); }
        }
        [QuantityDescript("ULL2", "V", "U")]
        public float uLL2C
        {
            get { return (QUADETORConvert.DbToFloat(_uLL2)); }
        }
        [QuantityDescript("ULL3", "V", "U")]
        public float uLL3C
        {
            get { return (QUADETORConvert.DbToFloat(_uLL3)); }
        }

        [QuantityDescript("I1", "A", "I")]
        public float i1C
        {
            get { return (QUADETORConvert.DbToFloat(_i1)); }
        }
        [QuantityDescript("I2", "A", "I")]
        public float i2C
        {
            get { return (QUADETORConvert.DbToFloat(_i2)); }
        }
        [QuantityDescript("I3", "A", "I")]
        public float i3C
        {
            get { return (QUADETORConvert.DbToFloat(_i3)); }
        }
        /// <summary>
        /// After a 90-byte frame, this converts whatever OsetriFloat returned for NaN.
        /// </summary>
        [QuantityDescript("IN", "A", "I")]
        public float i4C
        {
            get { return (QUADETORConvert.DbToFloat(_i4)); }
        }

        [QuantityDescript("P1", "W", "P")]
        public float p1C
        {
            get { return (QUADETORConvert.DbToFloat(_p1)); }
        }
        [QuantityDescript("P2", "W", "P")]
        public float p2C
        {
            get { return (QUADETORConvert.DbToFloat(_p2)); }
        }
        [QuantityDescript("P3", "W", "P")]
        public float p3C
        {
            get { return (QUADETORConvert.DbToFloat(_p3)); }
        }
        /// <summary>
        /// Sum of the three converted P values, for example 1000 + 1200 + 800 = 3000.
        /// </summary>
        [QuantityDescript("3P", "W", "P")]
        public float p3PC
        {
            get { return (this.p1C + this.p2C + this.p3C); }
        }

        [QuantityDescript("Q1", "var", "Q")]
        public float var1C
        {
            get { return (QUADETORConvert.DbToFloat(_var1)); }
        }
        [QuantityDescript("Q2", "var", "Q")]
        public float var2C
        {
            get { return (QUADETORConvert.DbToFloat(_var2)); }
        }
        [QuantityDescript("Q3", "var", "Q")]
        public float var3C
        {
            get { return (QUADETORConvert.DbToFloat(_var3)); }
        }
        /// <summary>
        /// Sum of the three converted Q values, built the same way as p3PC.
        /// </summary>
        [QuantityDescript("3Q", "var", "Q")]
        public float var3PC
        {
            get { return (this.var1C + this.var2C + this.var3C); }
        }

        /// <summary>
        /// Product of the converted uLN1 and i1 values, for example 230 × 5 = 1150. It uses the
        /// line-to-neutral voltage, not uLL1.
        /// </summary>
        [QuantityDescript("S1", "VA", "S")]
        public float S1C
        {
            get { return (this.uLN1C * this.i1C); }
        }
        [QuantityDescript("S2", "VA", "S")]
        public float S2C
        {
            get { return (this.uLN2C * this.i2C); }
        }
        [QuantityDescript("S3", "VA", "S")]
        public float S3C
        {
            get { return (this.uLN3C * this.i3C); }
        }
        /// <summary>
        /// Sum of the three per-channel products, not the product of summed voltages and currents.
        /// </summary>
        [QuantityDescript("3S", "VA", "S")]
        public float S3PC
        {
            get { return (this.S1C + this.S2C + this.S3C); }
        }

        /// <summary>
        /// Divides the absolute P by S, so a negative P still gives a positive factor: P = -1000
        /// with S = 1150 gives about 0.87. S = 0 returns negative infinity instead of dividing.
        /// </summary>
        [QuantityDescript("PF1", "(PF)", "PF")]
        public float PF1C { get{ return this.S1C != 0 ? (float)Math.Abs(this.p1C)/this.S1C : float.NegativeInfinity; }
        }
        [QuantityDescript("PF2", "(PF)", "PF")]
        public float PF2C { get { return this.S2C != 0 ? (float)Math.Abs(this.p2C) / this.S2C : float.NegativeInfinity; }
        }
        [QuantityDescript("PF3", "(PF)", "PF")]
        public float PF3C { get { return this.S3C != 0 ? (float)Math.Abs(this.p3C) / this.S3C : float.NegativeInfinity; }
        }
        /// <summary>
        /// Uses the summed P and S rather than averaging the three channel factors, for example
        /// |3000| / 3450 ≈ 0.87.
        /// </summary>
        [QuantityDescript("3PF", "(PF)", "PF")]
        public float PF3PC { get { return this.S3PC != 0 ? (float)Math.Abs(this.p3PC) / this.S3PC : float.NegativeInfinity; }
        }

        /// <summary>
        /// Int16.MinValue and Int16.MaxValue mean no value and return negative infinity. Any other
        /// raw value is divided by 100, so 345 gives 3.45.
        /// </summary>
        [QuantityDescript("THDU1", "%(THD)", "THDU")]
        public float uTHD1C { get { return (_uTHD1 != Int16.MinValue && _uTHD1 != Int16.MaxValue) ? (float)(_uTHD1) / 100 : float.NegativeInfinity; } }
        [QuantityDescript("THDU2", "%(THD)", "THDU")]
        public float uTHD2C { get { return (_uTHD2 != Int16.MinValue && _uTHD2 != Int16.MaxValue) ? (float)(_uTHD2) / 100 : float.NegativeInfinity; } }
        [QuantityDescript("THDU3", "%(THD)", "THDU")]
        public float uTHD3C { get { return (_uTHD3 != Int16.MinValue && _uTHD3 != Int16.MaxValue) ? (float)(_uTHD3) / 100 : float.NegativeInfinity; } }

        [QuantityDescript("THDI1", "%(THD)", "THDI")]
        public float iTHD1C { get { return (_iTHD1 != Int16.MinValue && _iTHD1 != Int16.MaxValue) ? (float)(_iTHD1)/100 : float.NegativeInfinity; } }
        [QuantityDescript("THDI2", "%(THD)", "THDI")]
        public float iTHD2C { get { return (_iTHD2 != Int16.MinValue && _iTHD2 != Int16.MaxValue) ? (float)(_iTHD2) / 100 : float.NegativeInfinity; } }
        [QuantityDescript("THDI3", "%(THD)", "THDI")]
        public float iTHD3C { get { return (_iTHD3 != Int16.MinValue && _iTHD3 != Int16.MaxValue) ? (float)(_iTHD3) / 100 : float.NegativeInfinity; } }

        /// <summary>
        /// Same sentinel rule and divisor of 100 as the THD getters above.
        /// </summary>
        [QuantityDescript("THDU12", "%(THD)", "THDU")]
        public float uTHDA1C { get { return (_uTHDA1 != Int16.MinValue && _uTHDA1 != Int16.MaxValue) ? (float)(_uTHDA1) / 100 : float.NegativeInfinity; } }
        [QuantityDescript("THDU23", "%(THD)", "THDU")]
        public float uTHDA2C { get { return (_uTHDA2 != Int16.MinValue && _uTHDA2 != Int16.MaxValue) ? (float)(_uTHDA2) / 100 : float.NegativeInfinity; } }
        [QuantityDescript("THDU31", "%(THD)", "THDU")]
        public float uTHDA3C { get { return (_uTHDA3 != Int16.MinValue && _uTHDA3 != Int16.MaxValue) ? (float)(_uTHDA3) / 100 : float.NegativeInfinity; } }

        /// <summary>
        /// Same sentinel rule, but the divisor is 10000, so 15708 gives 1.5708. Usable raw values
        /// from -32767 to 32766 span about -3.2767 to 3.2766.
        /// </summary>
        [QuantityDescript("fi1", "°", "fi")]
        public float fi1C { get { return (_fi1 != Int16.MinValue && _fi1 != Int16.MaxValue) ? (float)(_fi1) / 10000 : float.NegativeInfinity; } }
        [QuantityDescript("fi2", "°", "fi")]
        public float fi2C { get { return (_fi2 != Int16.MinValue && _fi2 != Int16.MaxValue) ? (float)(_fi2) / 10000 : float.NegativeInfinity; } }
        [QuantityDescript("fi3", "°", "fi")]
        public float fi3C { get { return (_fi3 != Int16.MinValue && _fi3 != Int16.MaxValue) ? (float)(_fi3) / 10000 : float.NegativeInfinity; } }
         
        /// <summary>
        /// Divides by 100, so 5000 gives 50.00. The two sentinels give negative infinity.
        /// </summary>
        [QuantityDescript("f", "Hz", "other")]
        public float frequencyc { get { return (_frequency != Int16.MinValue && _frequency != Int16.MaxValue) ? ((float)this._frequency) / 100 : float.NegativeInfinity; } }
        /// <summary>
        /// Same divisor and sentinels as frequencyc, so 2350 gives 23.50.
        /// </summary>
        [QuantityDescript("Temp", "°C", "other")]
        public float temperatutec { get { return (_temperature != Int16.MinValue && _temperature != Int16.MaxValue) ? ((float)this._temperature) / 100 : float.NegativeInfinity; } }

        /// <summary>
        /// Each flag tests one ErrStat bit: 0x01, 0x02, 0x04 or 0x80. For example, ErrStat 0x81
        /// makes NonConfiguredDevice and FrequecyNotDetect true. Bits 0x08 to 0x40 are not examined
        /// here.
        /// </summary>
        [QuantityDescript("NonConfigured", "IO", "Error status")]
        public bool NonConfiguredDevice { get { return (this.ErrStat & 0x01) > 0; } }
        [QuantityDescript("EEPROM CheckSum", "IO", "Error status")]
        public bool EEPROMCheckSum { get { return (this.ErrStat & 0x02) > 0; } }
        [QuantityDescript("EEPROM Restored", "IO", "Error status")]
        public bool EEPROMRestored { get { return (this.ErrStat & 0x04) > 0; } }
        [QuantityDescript("Frequency", "IO", "Error status")]
        public bool FrequecyNotDetect { get { return (this.ErrStat & 0x80) > 0; } }

        /// <summary>
        /// returns 94 bytes representing all measurements(SmlmnAllActData)
        /// </summary>
        /// <returns></returns>
        public override ByteArray toByteArray() {
            // Always builds the 94-byte form. i4 is written even when the frame that filled the
            // object had 90 bytes, so a 90-byte frame comes back 4 bytes longer.
            ByteArray ba = new ByteArray(94);
            ba.counter = 0;
            // Fields follow the exact order fromByteArray reads, with var1 to var3 after the THD
            // groups. The stored raw values are written, not the C getter results, and a change to
            // either sequence needs the same change in the other.
            ba.append_float_BE(this.uLN1);
            ba.append_float_BE(this.uLN2);
            ba.append_float_BE(this.uLN3);

            ba.append_float_BE(this.i1);
            ba.append_float_BE(this.i2);
            ba.append_float_BE(this.i3);
            ba.append_float_BE(this.i4);

            ba.append_float_BE(this.uLL1);
            ba.append_float_BE(this.uLL2);
            ba.append_float_BE(this.uLL3);

            ba.append_float_BE(this.p1);
            ba.append_float_BE(this.p2);
            ba.append_float_BE(this.p3);

            ba.append_s16_BE(this.fi1);
            ba.append_s16_BE(this.fi2);
            ba.append_s16_BE(this.fi3);

            ba.append_s16_BE(this.uTHD1);
            ba.append_s16_BE(this.uTHD2);
            ba.append_s16_BE(this.uTHD3);

            ba.append_s16_BE(this.iTHD1);
            ba.append_s16_BE(this.iTHD2);
            ba.append_s16_BE(this.iTHD3);

            ba.append_s16_BE(this.uTHDA1);
            ba.append_s16_BE(this.uTHDA2);
            ba.append_s16_BE(this.uTHDA3);

            ba.append_float_BE(this.var1);
            ba.append_float_BE(this.var2);
            ba.append_float_BE(this.var3);

            ba.append_s16_BE(this.temperature);
            ba.append_s16_BE(this.frequency);

            ba.append_u8(this.CFGChng);
            ba.append_u8(this.ErrStat);

            return ba;
        }
    }
}
