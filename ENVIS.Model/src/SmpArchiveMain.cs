/*
 * Models the parts of an archive record. SmpArchiveMainPsumDB joins a plus and a minus power
 * record into one signed value. SmpArchiveMainfDB turns raw 16-bit frequency and temperature words
 * into Hz and scaled analog values, gated by the FreqAnal bits of main.conf.arcConfig.
 * SmpArchiveMainAdditionalDB exposes HDO counters, RVC counters and relay bits, gated by its cfg
 * byte. The DC classes read and write big-endian floats from a shared ByteArray in an order set by
 * a config byte, and the static AddBA/AddBAUndefined helpers write placeholder values so a missing
 * record still takes up the same bytes.
 */
using System;
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Lib;
using DevExpress.Xpo.Metadata;

namespace ENVIS.Model
{
    /// <summary>
    /// Signed view over two power records: getters return plus minus minus, and setters send a
    /// negative value to the minus record as its magnitude. The class is not persisted and keeps no
    /// values of its own.
    /// </summary>
    [NonPersistent]
    public class SmpArchiveMainPsumDB
    {
        /// <summary>
        /// Without Pplus every getter returns NaN and every setter does nothing.
        /// </summary>
        SmpArchiveMainPDB Pplus;
        /// <summary>
        /// Optional: when null, getters subtract 0 and setters always write to Pplus.
        /// </summary>
        SmpArchiveMainPDB Pminus;

        /// <summary>
        /// Checks run in this order: NaN in Pp gives NaN; infinity on either side gives
        /// NegativeInfinity, even when Pp is finite; NaN in Pm only is read as 0. Examples: (5, 2)
        /// gives 3, (5, NaN) gives 5, (5, +inf) gives -inf, (NaN, +inf) gives NaN.
        /// </summary>
        private float Pcomp(float Pp, float Pm)
        {
            if (float.IsNaN(Pp))
                return float.NaN;
            if (float.IsInfinity(Pp) || float.IsInfinity(Pm))
                return float.NegativeInfinity;
            if (float.IsNaN(Pm))
                Pm = 0;

            return Pp - Pm;
        }

        [ArcConfigAtr(null, 129, 1)]
        [QuantityDescript("1", "")]
        public float p1C
        {
            get
            {
                // With Pminus null the result is Pplus.p1C alone, except that an infinite value is
                // still turned into NegativeInfinity.
                if (Pplus != null)
                    return Pcomp(Pplus.p1C, Pminus == null ? 0 : Pminus.p1C);
                else
                    return float.NaN;
            }
            set
            {
                // Only one of the two records is written per call. For example, setting -3 stores
                // 3 in Pminus.p1C and leaves Pplus.p1C unchanged, while setting 4 stores 4 in
                // Pplus.p1C.
                if (Pplus != null)
                    if (Pminus == null)
                        Pplus.p1C = value;
                    else
                    {
                        if (value < 0)
                            Pminus.p1C = -value;
                        else
                            Pplus.p1C = value;
                    }
            }
        }

        /// <summary>
        /// Same plus/minus split and NaN/infinity handling as p1C, applied to p2C of both records.
        /// </summary>
        [ArcConfigAtr(null, 130, 2)]
        [QuantityDescript("2", "")]
        public float p2C
        {
            get
            {
                if (Pplus != null)
                    return Pcomp(Pplus.p2C, Pminus == null ? 0 : Pminus.p2C);
                else
                    return float.NaN;
            }
            set
            {
                if (Pplus != null)
                    if (Pminus == null)
                        Pplus.p2C = value;
                    else
                    {
                        if (value < 0)
                            Pminus.p2C = -value;
                        else
                            Pplus.p2C = value;
                    }
            }
        }

        /// <summary>
        /// Same plus/minus split as p1C, applied to p3C.
        /// </summary>
        [ArcConfigAtr(null, 132, 4)]
        [QuantityDescript("3", "")]
        public float p3C
        {
            get
            {
                if (Pplus != null)
                    return Pcomp(Pplus.p3C, Pminus == null ? 0 : Pminus.p3C);
                else
                    return float.NaN;
            }
            set
            {
                if (Pplus != null)
                    if (Pminus == null)
                        Pplus.p3C = value;
                    else
                    {
                        if (value < 0)
                            Pminus.p3C = -value;
                        else
                            Pplus.p3C = value;
                    }
            }
        }

        /// <summary>
        /// Same plus/minus split as p1C, applied to p4C.
        /// </summary>
        [ArcConfigAtr(null, 136, 8)]
        [QuantityDescript("N", "")]
        public float p4C
        {
            get
            {
                if (Pplus != null)
                    return Pcomp(Pplus.p4C, Pminus == null ? 0 : Pminus.p4C);
                else
                    return float.NaN;
            }
            set
            {
                if (Pplus != null)
                    if (Pminus == null)
                        Pplus.p4C = value;
                    else
                    {
                        if (value < 0)
                            Pminus.p4C = -value;
                        else
                            Pplus.p4C = value;
                    }
            }
        }

        /// <summary>
        /// Read-only: the difference is computed, but no setter splits a value back into the two
        /// records.
        /// </summary>
        [ArcConfigAtr(null, 7)]
        [QuantityDescript("3{}", "")]
        public float p3PC
        {
            get
            {
                if (Pplus != null)
                    return Pcomp(Pplus.p3PC, Pminus == null ? 0 : Pminus.p3PC);
                else
                    return float.NaN;
            }
        }

        public SmpArchiveMainPsumDB(SmpArchiveMainPDB PPlus, SmpArchiveMainPDB PMinus)
        {
            // Pminus is stored even when Pplus is null, but without Pplus it is never read.
            Pplus = PPlus;
            Pminus = PMinus;
            // Sets the show flag on the plus record only; the minus record's flag is left
            // unchanged.
            if (Pplus != null)
                Pplus.show = true;
        }

        /// <summary>
        /// Leaves both records null, so every getter returns NaN and every setter does nothing.
        /// </summary>
        public SmpArchiveMainPsumDB()
        {
        }
    }

    /// <summary>
    /// Persisted frequency/temperature record. Its computed getters read raw fields from the base
    /// class and the configuration reached through main. Main must be set, as the five-argument
    /// constructor does, before any gated getter or temperature setter runs.
    /// </summary>
    public class SmpArchiveMainfDB : SmpArchiveMainf
    {
        private int _Id;

        /// <summary>
        /// The integer key is generated by XPO on save.
        /// </summary>
        [Key(true)]
        public int Id
        {
            get { return _Id; }
            set { SetPropertyValue<int>("Id", ref _Id, value); }
        }

        /// <summary>
        /// Not persisted. It supplies arcConfig.FreqAnal, outputConfig.Input and the device
        /// identity that every computed property reads.
        /// </summary>
        [NonPersistent]
        public SmpSimonMainDBBase main;

        [ArcConfigAtr("FreqAnal", 0x01)]
        [QuantityDescript("avg.f", "Hz", "f")]
        [NonPersistent]
        public float avg_fC
        {
            // The setter stores hundredths of a hertz, so 50.02 becomes 5002. The getter divides
            // by 100 again and checks the range.
            get { return calculateFreq(avg_f, 0x01); }
            set { avg_f = QUADETORConvert.ToUInt16(value * 100F); }
        }

        [ArcConfigAtr("FreqAnal", 0x03)]
        [QuantityDescript("min.f", "Hz", "f")]
        [NonPersistent]
        public float min_fC
        {
            // Mask 0x03 needs both bits 0x01 and 0x02 to be set, while the average needs only
            // 0x01.
            get { return calculateFreq(min_f, 0x03); }
            set { min_f = QUADETORConvert.ToUInt16(value * 100F); }
        }

        [ArcConfigAtr("FreqAnal", 0x03)]
        [QuantityDescript("max.f", "Hz", "f")]
        [NonPersistent]
        public float max_fC
        {
            get { return calculateFreq(max_f, 0x03); }
            set { max_f = QUADETORConvert.ToUInt16(value * 100F); }
        }

        [ArcConfigAtr("FreqAnal", 0x04)]
        [QuantityDescript("avg", "", "IO", "Analog")]
        [NonPersistent]
        public float avg_tempC
        {
            get
            {
                // This device type has no scaled average temperature, so NaN is returned before
                // the config bits are checked.
                if (main.key.measName.identifyDB.Identifycation.isDeviceType(EDeviceType.Coconut_B1))
                    return float.NaN;

                // Bit 0x04 alone enables the average, while min and max need both 0x04 and 0x08.
                if ((main.conf.arcConfig.FreqAnal & 0x04) != 0)
                {
                    // UInt16.MaxValue marks an undefined value, the same word AddBAUndefined
                    // writes, and it reads back as NegativeInfinity.
                    if (avg_temp == UInt16.MaxValue)
                        return float.NegativeInfinity;
                    if (main.conf.outputConfig == null)
                        return float.NaN;
                    // Raw/40 is scaled linearly by the input's k and q, and 55.5279 is subtracted
                    // when both 0x0c bits of DeviceTypeDB are set. Example: raw 800, k 1, q 0
                    // gives 20, or -35.5279 with those bits set.
                    return (float)avg_temp / 40 * main.conf.outputConfig.Input.k + main.conf.outputConfig.Input.q + ((main.key.measName.identifyDB.DeviceTypeDB & 0x0c) == 0x0c ? -55.5279F : 0);
                }
                else
                    return float.NaN;
            }
            set { avg_temp = TempToRaw(value); }
        }

        [ArcConfigAtr("FreqAnal", 0x0c)]
        [QuantityDescript("min", "", "IO", "Analog")]
        [NonPersistent]
        public float min_tempC
        {
            get
            {
                if (main.key.measName.identifyDB.Identifycation.isDeviceType(EDeviceType.Coconut_B1))
                    return float.NaN;

                // Both bits 0x04 and 0x08 must be set; with only 0x04 the minimum reads as NaN.
                if ((main.conf.arcConfig.FreqAnal & 0x0c) == 0x0c)
                {
                    if (min_temp == UInt16.MaxValue)
                        return float.NegativeInfinity;
                    if (main.conf.outputConfig == null)
                        return float.NaN;
                    return (float)min_temp / 40 * main.conf.outputConfig.Input.k + main.conf.outputConfig.Input.q + ((main.key.measName.identifyDB.DeviceTypeDB & 0x0c) == 0x0c ? -55.5279F : 0);
                }
                else
                    return float.NaN;
            }
            set { min_temp = TempToRaw(value); }
        }

        [ArcConfigAtr("FreqAnal", 0x0c)]
        [QuantityDescript("max", "", "IO", "Analog")]
        [NonPersistent]
        public float max_tempC
        {
            get
            {
                // For this device type the raw word is read as hundredths, so 2345 gives 23.45,
                // whatever the FreqAnal bits or outputConfig are.
                if (main.key.measName.identifyDB.Identifycation.isDeviceType(EDeviceType.Coconut_B1))
                    return (float)max_temp/100;

                if ((main.conf.arcConfig.FreqAnal & 0x0c) == 0x0c)
                {
                    if (max_temp == UInt16.MaxValue)
                        return float.NegativeInfinity;
                    if (main.conf.outputConfig == null)
                        return float.NaN;
                    return (float)max_temp / 40 * main.conf.outputConfig.Input.k + main.conf.outputConfig.Input.q + ((main.key.measName.identifyDB.DeviceTypeDB & 0x0c) == 0x0c ? -55.5279F : 0);
                }
                else
                    return float.NaN;
            }
            set { max_temp = TempToRaw(value); }
        }

        /// <summary>The raw temperature word of a value in °C, the getters' scaling turned round.</summary>
        ushort TempToRaw(float value)
        {
            // Subtracting the negative offset adds 55.5279 back. Example: 20 with k 1, q 0 and no
            // offset gives 20*40 = 800. The method needs a non-null outputConfig and a non-zero k.
            return QUADETORConvert.ToUInt16((value - main.conf.outputConfig.Input.q - ((main.key.measName.identifyDB.DeviceTypeDB & 0x0c) == 0x0c ? -55.5279F : 0)) / main.conf.outputConfig.Input.k * 40);
        }

        [ArcConfigAtr("FreqAnal", 0x04)]
        [QuantityDescript("Unit", "", "IO", "Analog")]
        [NonPersistent]
        public string tempUnitC
        {
            get
            {
                // Returns "" unless bit 0x04 is set and outputConfig exists. Coconut_B gets a
                // fixed label; other devices get the quantity and unit codes of the input, turned
                // into text, as "quantity[unit]".
                if ((main.conf.arcConfig.FreqAnal & 0x04) != 0 && main.conf.outputConfig != null)
                    return main.key.measName.identifyDB.Identifycation.isDeviceType(EDeviceType.Coconut_B) ? "Temp[°C]" : QUADETORConvert.ULongToStr(main.conf.outputConfig.Input.quantity) + "[" + QUADETORConvert.ULongToStr(main.conf.outputConfig.Input.unit) + "]";
                else
                    return "";
            }
        }

        [ArcConfigAtr("FreqAnal", 0x01)]
        [QuantityDescript("f_Total", "", "f")]
        [NonPersistent]
        public float fTotalC
        {
            get
            {
                // The sum of the three raw counters f_above, f_below and f_always, or NaN when bit
                // 0x01 is clear.
                if ((main.conf.arcConfig.FreqAnal & 0x01) == 0)
                    return float.NaN;
                return f_above + f_below + f_always;
            }
        }

        [ArcConfigAtr("FreqAnal", 0x01)]
        [QuantityDescript("f_Strict", "", "f")]
        [NonPersistent]
        public float f95C
        {
            get
            {
                // Returns the raw f_mostly counter unchanged, gated by bit 0x01.
                if ((main.conf.arcConfig.FreqAnal & 0x01) == 0)
                    return float.NaN;
                return f_mostly;
            }
        }

        [ArcConfigAtr("FreqAnal", 0x01)]
        [QuantityDescript("f_LessStrict", "", "f")]
        [NonPersistent]
        public float f100C
        {
            get
            {
                // Returns the raw f_always counter unchanged, gated by bit 0x01 like fTotalC.
                if ((main.conf.arcConfig.FreqAnal & 0x01) == 0)
                    return float.NaN;
                return f_always;
            }
        }

        public SmpArchiveMainfDB(ByteArray structure, SmpArcConfig ac, Session session, SmpSimonMainDBBase main, XPClassInfo cInfo) : base(structure, ac, session, cInfo)
        {
            // This is the only constructor that sets main; the other two leave it null.
            this.main = main;
        }

        public SmpArchiveMainfDB(Session session) : base(session)
        { }

        public SmpArchiveMainfDB() : base(Session.DefaultSession)
        { }

        public override void AfterConstruction()
        {
        }

        /// <summary>
        /// Returns NaN unless every bit of cfg is set in FreqAnal. Otherwise the raw word is read
        /// as hundredths of a hertz and accepted only from 40 to 70 inclusive; anything else gives
        /// NegativeInfinity. Examples: 5000 gives 50, 7100 gives -inf, and 0, as AddBAUndefined
        /// writes, gives -inf.
        /// </summary>
        private float calculateFreq(ushort frequ, byte cfg)
        {
            if ((main.conf.arcConfig.FreqAnal & cfg) != cfg)
                return float.NaN;

            float f = frequ / 100.0f;

            if (f >= 40.0f && f <= 70.0f)
                return f;
            else
                return float.NegativeInfinity;  //-INF
        }

        /// <summary>
        /// Appends placeholder bytes for an absent record, selected by configByte. Bit 1 adds 6
        /// bytes of zeros, 10 with bit 2; bit 4 adds one 0xFFFF word, three with bit 8. So 0x0F
        /// appends 16 bytes.
        /// </summary>
        public static void AddBAUndefined(byte configByte, ref ByteArray data)
        {
            // The zero frequency words read back as NegativeInfinity through calculateFreq, since
            // 0 is outside 40 to 70.
            if ((configByte & 1) != 0)
            {
                data.append_u16_BE(0);
                data.append_u8(0);
                data.append_u8(0);
                data.append_u8(0);
                data.append_u8(0);
                if ((configByte & 2) != 0)
                {
                    data.append_u16_BE(0);
                    data.append_u16_BE(0);
                }
            }
            // These are all-ones words, the UInt16.MaxValue the temperature getters treat as
            // undefined.
            if ((configByte & 4) != 0)
            {
                data.append_u16_BE(UInt16.MaxValue);
                if ((configByte & 8) != 0)
                {
                    data.append_u16_BE(UInt16.MaxValue);
                    data.append_u16_BE(UInt16.MaxValue);
                }
            }
        }
    }

    /// <summary>
    /// Record built from a byte block and a cfg byte. Bit 0x01 enables the HDO counters, 0x02 the
    /// RVC counters and 0x04 the relay states; a disabled counter reads as NaN.
    /// </summary>
    public class SmpArchiveMainAdditionalDB : SmpArchiveMainFunction1
    {
        private int _Id;

        public SmpArchiveMainAdditionalDB(ByteArray data, Session session, byte cfg, XPClassInfo clInfo) : base(data, session, cfg, clInfo)
        {
        }

        public SmpArchiveMainAdditionalDB(Session session) : base(session)
        { }

        /// <summary>
        /// The integer key is generated by XPO on save.
        /// </summary>
        [Key(true)]
        public int Id
        {
            get { return _Id; }
            set { SetPropertyValue<int>("Id", ref _Id, value); }
        }

        [ArcConfigAtr("Function1", 0x01)]
        [QuantityDescript("HDO_OK", "", "HDO Counters")]
        [NonPersistent]
        public float HDOcompOKC
        {
            // Picks the channel with the lowest OK/Total ratio among channels whose total is
            // non-zero, and returns that channel's OK count. Example: 9/10, 5/10 and a total of 0
            // give 5. With every total at zero the result is 0. On a tie the earlier channel wins,
            // because the comparison is strict.
            get
            {
                if ((cfg & 0x01) == 0)
                    return float.NaN;
                // Starting at MaxValue makes the first channel with a non-zero total win, even
                // when channel 1 is skipped.
                float ratio = float.MaxValue;
                float ratioNew;
                UInt16 HDOcompTotalR = 0;

                if (HDOcompTotal1 != 0)
                {
                    HDOcompTotalR = HDOcompOK1;
                    ratio = (float)HDOcompOK1 / HDOcompTotal1;
                }
                if (HDOcompTotal2 != 0)
                {
                    ratioNew = (float)HDOcompOK2 / HDOcompTotal2;
                    if (ratioNew < ratio)
                    {
                        HDOcompTotalR = HDOcompOK2;
                        ratio = ratioNew;
                    }
                }
                if (HDOcompTotal3 != 0)
                {
                    ratioNew = (float)HDOcompOK3 / HDOcompTotal3;
                    if (ratioNew < ratio)
                    {
                        HDOcompTotalR = HDOcompOK3;
                        ratio = ratioNew;
                    }
                }
                return HDOcompTotalR;
            }
        }

        [ArcConfigAtr("Function1", 0x01)]
        [QuantityDescript("HDO_Total", "", "HDO Counters")]
        [NonPersistent]
        public float HDOcompTotalC
        {
            // Uses the same selection as HDOcompOKC but returns the chosen channel's total, so the
            // two results form one pair. For the example there this gives 10.
            get
            {
                if ((cfg & 0x01) == 0)
                    return float.NaN;
                float ratio = float.MaxValue;
                float ratioNew;
                UInt16 HDOcompTotalR = 0;

                if (HDOcompTotal1 != 0)
                {
                    HDOcompTotalR = HDOcompTotal1;
                    ratio = (float)HDOcompOK1 / HDOcompTotal1;
                }
                if (HDOcompTotal2 != 0)
                {
                    ratioNew = (float)HDOcompOK2 / HDOcompTotal2;
                    if (ratioNew < ratio)
                    {
                        HDOcompTotalR = HDOcompTotal2;
                        ratio = ratioNew;
                    }
                }
                if (HDOcompTotal3 != 0)
                {
                    ratioNew = (float)HDOcompOK3 / HDOcompTotal3;
                    if (ratioNew < ratio)
                    {
                        HDOcompTotalR = HDOcompTotal3;
                        ratio = ratioNew;
                    }
                }
                return HDOcompTotalR;
            }
        }

        /// <summary>
        /// The six per-channel HDO getters return their raw counter as a float, or NaN when bit
        /// 0x01 of cfg is clear.
        /// </summary>
        [ArcConfigAtr("Function1", 0x01)]
        [QuantityDescript("HDO_OK1", "", "HDO Counters")]
        [NonPersistent]
        public float HDOcompOK1C
        {
            get
            {
                if ((cfg & 0x01) != 0)
                    return HDOcompOK1;
                return float.NaN;
            }
        }

        [ArcConfigAtr("Function1", 0x01)]
        [QuantityDescript("HDO_OK2", "", "HDO Counters")]
        [NonPersistent]
        public float HDOcompOK2C
        {
            get
            {
                if ((cfg & 0x01) != 0)
                    return HDOcompOK2;
                return float.NaN;
            }
        }

        [ArcConfigAtr("Function1", 0x01)]
        [QuantityDescript("HDO_OK3", "", "HDO Counters")]
        [NonPersistent]
        public float HDOcompOK3C
        {
            get
            {
                if ((cfg & 0x01) != 0)
                    return HDOcompOK3;
                return float.NaN;
            }
        }

        [ArcConfigAtr("Function1", 0x01)]
        [QuantityDescript("HDO_Total1", "", "HDO Counters")]
        [NonPersistent]
        public float HDOcompTotal1C
        {
            get
            {
                if ((cfg & 0x01) != 0)
                    return HDOcompTotal1;
                return float.NaN;
            }
        }

        [ArcConfigAtr("Function1", 0x01)]
        [QuantityDescript("HDO_Total2", "", "HDO Counters")]
        [NonPersistent]
        public float HDOcompTotal2C
        {
            get
            {
                if ((cfg & 0x01) != 0)
                    return HDOcompTotal2;
                return float.NaN;
            }
        }

        [ArcConfigAtr("Function1", 0x01)]
        [QuantityDescript("HDO_Total3", "", "HDO Counters")]
        [NonPersistent]
        public float HDOcompTotal3C
        {
            get
            {
                if ((cfg & 0x01) != 0)
                    return HDOcompTotal3;
                return float.NaN;
            }
        }

        [ArcConfigAtr("Function1", 0x02)]
        [QuantityDescript("RVC_Stationary", "", "RVC Counters")]
        [NonPersistent]
        public float RVC_USC
        {
            // Both RVC getters are gated by bit 0x02 of cfg and return NaN when it is clear.
            get
            {
                if ((cfg & 0x02) != 0)
                    return RVC_US;
                return float.NaN;
            }
        }

        [ArcConfigAtr("Function1", 0x02)]
        [QuantityDescript("RVC_Maximum", "", "RVC Counters")]
        [NonPersistent]
        public float RVC_UMC
        {
            get
            {
                if ((cfg & 0x02) != 0)
                    return RVC_UM;
                return float.NaN;
            }
        }

        /// <summary>
        /// The getters rs1 to rs18 each test one bit of NovarRelay, from bit 0 for O1.1 up to bit
        /// 17 for O2.9. Unlike the counters, they do not check cfg bit 0x04.
        /// </summary>
        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O1.1", "IO", "Output State")]
        public bool rs1
        {
            get { return (NovarRelay & 0x0001) == 0x0001; }
        }

        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O1.2", "IO", "Output State")]
        public bool rs2
        {
            get { return (NovarRelay & 0x0002) == 0x0002; }
        }

        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O1.3", "IO", "Output State")]
        public bool rs3
        {
            get { return (NovarRelay & 0x0004) == 0x0004; }
        }

        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O1.4", "IO", "Output State")]
        public bool rs4
        {
            get { return (NovarRelay & 0x0008) == 0x0008; }
        }

        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O1.5", "IO", "Output State")]
        public bool rs5
        {
            get { return (NovarRelay & 0x0010) == 0x0010; }
        }

        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O1.6", "IO", "Output State")]
        public bool rs6
        {
            get { return (NovarRelay & 0x0020) == 0x0020; }
        }

        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O1.7", "IO", "Output State")]
        public bool rs7
        {
            get { return (NovarRelay & 0x0040) == 0x0040; }
        }

        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O1.8", "IO", "Output State")]
        public bool rs8
        {
            get { return (NovarRelay & 0x0080) == 0x0080; }
        }

        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O1.9", "IO", "Output State")]
        public bool rs9
        {
            get { return (NovarRelay & 0x0100) == 0x0100; }
        }

        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O2.1", "IO", "Output State")]
        public bool rs10
        {
            get { return (NovarRelay & 0x0200) == 0x0200; }
        }

        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O2.2", "IO", "Output State")]
        public bool rs11
        {
            get { return (NovarRelay & 0x0400) == 0x0400; }
        }

        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O2.3", "IO", "Output State")]
        public bool rs12
        {
            get { return (NovarRelay & 0x0800) == 0x0800; }
        }

        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O2.4", "IO", "Output State")]
        public bool rs13
        {
            get { return (NovarRelay & 0x1000) == 0x1000; }
        }

        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O2.5", "IO", "Output State")]
        public bool rs14
        {
            get { return (NovarRelay & 0x2000) == 0x2000; }
        }

        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O2.6", "IO", "Output State")]
        public bool rs15
        {
            get { return (NovarRelay & 0x4000) == 0x4000; }
        }

        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O2.7", "IO", "Output State")]
        public bool rs16
        {
            get { return (NovarRelay & 0x8000) == 0x8000; }
        }

        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O2.8", "IO", "Output State")]
        public bool rs17
        {
            // Masks 0x10000 and 0x20000 lie above 16 bits, so rs17 and rs18 can only be true when
            // NovarRelay holds wider values.
            get { return (NovarRelay & 0x10000) == 0x10000; }
        }

        [ArcConfigAtr("Function1", 0x04)]
        [QuantityDescript("O2.9", "IO", "Output State")]
        public bool rs18
        {
            get { return (NovarRelay & 0x20000) == 0x20000; }
        }
    }

    /// <summary>
    /// Persisted set of four DC values with an optional min/max child, read from and written to a
    /// ByteArray by one config byte. Bits 0x01 to 0x08 select dc1 to dc4, and 0x10 adds min/max.
    /// </summary>
    public class SmpArchiveMainDCDB : XPLiteObject
    {
        private int _Id;

        [Key(true)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// NullValue makes XPO store NaN as a database NULL. The same applies to the other DC
        /// floats.
        /// </summary>
        [NullValue(Single.NaN)]
        public float dc1;

        [NullValue(Single.NaN)]
        public float dc2;

        [NullValue(Single.NaN)]
        public float dc3;

        [NullValue(Single.NaN)]
        public float dc4;

        public SmpArchiveMainDCMMDB minmax;

        /// <summary>
        /// Reads in the fixed order dc1, dc2, dc3, dc4 and then min/max, each taken from the same
        /// ByteArray by ref. Example: 0x15 reads dc1 and dc3, then min/max for channels 1 and 3.
        /// Values that are not selected keep the float default of 0.
        /// </summary>
        public SmpArchiveMainDCDB(ref ByteArray data, Session session, byte configByte, XPClassInfo clInfo, XPClassInfo clMMInfo) : base(session, clInfo)
        {

            if ((configByte & 0x01) != 0)
                this.dc1 = data.read_float_BE();
            if ((configByte & 0x02) != 0)
                this.dc2 = data.read_float_BE();
            if ((configByte & 0x04) != 0)
                this.dc3 = data.read_float_BE();
            if ((configByte & 0x08) != 0)
                this.dc4 = data.read_float_BE();
            // Min/max reads from the same data right after the selected DC values, so it depends
            // on this call coming last.
            if ((configByte & 0x10) != 0)
                this.minmax = new SmpArchiveMainDCMMDB(ref data, session, configByte, clMMInfo);
        }

        public SmpArchiveMainDCDB(Session session) : base(session)
        { }

        public SmpArchiveMainDCDB() : base(Session.DefaultSession)
        { }

        /// <summary>
        /// Writes in the same order and under the same bit tests as the reading constructor, so the
        /// bytes can be read back the same way.
        /// </summary>
        public void toByteArray(byte configByte, ref ByteArray data)
        {
            if ((configByte & 0x01) != 0)
                data.append_float_BE(dc1);
            if ((configByte & 0x02) != 0)
                data.append_float_BE(dc2);
            if ((configByte & 0x04) != 0)
                data.append_float_BE(dc3);
            if ((configByte & 0x08) != 0)
                data.append_float_BE(dc4);
            if ((configByte & 0x10) != 0)
            {
                // With bit 0x10 set but no child, NaN placeholders keep the byte length equal to
                // what the reading constructor expects.
                if (minmax == null)
                    SmpArchiveMainDCMMDB.AddBAUndefined(configByte, ref data);
                else
                    minmax.toByteArray(configByte, ref data);
            }
        }

        /// <summary>
        /// Serializes a possibly missing record. With dc null, each selected value is written as
        /// NaN; for example, 0x1F gives four NaN values plus eight min/max NaNs, 48 bytes in all.
        /// </summary>
        public static void AddBA(SmpArchiveMainDCDB dc, byte configByte, ref ByteArray data)
        {
            if (dc == null)
            {
                if ((configByte & 0x01) != 0)
                    data.append_float_BE(Single.NaN);
                if ((configByte & 0x02) != 0)
                    data.append_float_BE(Single.NaN);
                if ((configByte & 0x04) != 0)
                    data.append_float_BE(Single.NaN);
                if ((configByte & 0x08) != 0)
                    data.append_float_BE(Single.NaN);
                if ((configByte & 0x10) != 0)
                    SmpArchiveMainDCMMDB.AddBAUndefined(configByte, ref data);
            }
            else
                dc.toByteArray(configByte, ref data);
        }

        public override void AfterConstruction()
        {

        }
    }

    /// <summary>
    /// Persisted per-channel minimum and maximum DC values. A channel is present only when bit 0x10
    /// and that channel's bit are both set, which the combined masks 0x11 to 0x18 test.
    /// </summary>
    public class SmpArchiveMainDCMMDB : XPLiteObject
    {
        private int _Id;

        [Key(true)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [NullValue(Single.NaN)]
        public float dcMin1;

        [NullValue(Single.NaN)]
        public float dcMin2;

        [NullValue(Single.NaN)]
        public float dcMin3;

        [NullValue(Single.NaN)]
        public float dcMin4;

        [NullValue(Single.NaN)]
        public float dcMax1;

        [NullValue(Single.NaN)]
        public float dcMax2;

        [NullValue(Single.NaN)]
        public float dcMax3;

        [NullValue(Single.NaN)]
        public float dcMax4;

        /// <summary>
        /// All maxima are read before all minima, not in field order. Example: 0x13 reads dcMax1,
        /// dcMax2, dcMin1, dcMin2. toByteArray keeps this same order.
        /// </summary>
        public SmpArchiveMainDCMMDB(ref ByteArray data, Session session, byte configByte,XPClassInfo clInfo) : base(session, clInfo)
        {
            if ((configByte & 0x11) == 0x11)
                this.dcMax1 = data.read_float_BE();
            if ((configByte & 0x12) == 0x12)
                this.dcMax2 = data.read_float_BE();
            if ((configByte & 0x14) == 0x14)
                this.dcMax3 = data.read_float_BE();
            if ((configByte & 0x18) == 0x18)
                this.dcMax4 = data.read_float_BE();
            if ((configByte & 0x11) == 0x11)
                this.dcMin1 = data.read_float_BE();
            if ((configByte & 0x12) == 0x12)
                this.dcMin2 = data.read_float_BE();
            if ((configByte & 0x14) == 0x14)
                this.dcMin3 = data.read_float_BE();
            if ((configByte & 0x18) == 0x18)
                this.dcMin4 = data.read_float_BE();
        }

        public SmpArchiveMainDCMMDB(Session session) : base(session)
        { }

        public SmpArchiveMainDCMMDB() : base(Session.DefaultSession)
        { }

        /// <summary>
        /// The write order must match the reading constructor: maxima for channels 1 to 4, then the
        /// minima.
        /// </summary>
        public void toByteArray(byte configByte, ref ByteArray data)
        {
            if ((configByte & 0x11) == 0x11)
                data.append_float_BE(dcMax1);
            if ((configByte & 0x12) == 0x12)
                data.append_float_BE(dcMax2);
            if ((configByte & 0x14) == 0x14)
                data.append_float_BE(dcMax3);
            if ((configByte & 0x18) == 0x18)
                data.append_float_BE(dcMax4);
            if ((configByte & 0x11) == 0x11)
                data.append_float_BE(dcMin1);
            if ((configByte & 0x12) == 0x12)
                data.append_float_BE(dcMin2);
            if ((configByte & 0x14) == 0x14)
                data.append_float_BE(dcMin3);
            if ((configByte & 0x18) == 0x18)
                data.append_float_BE(dcMin4);
        }

        /// <summary>
        /// Writes two NaN values per selected channel. Since every value is NaN, grouping them by
        /// channel gives the same bytes as the max-then-min order the constructor reads.
        /// </summary>
        public static void AddBAUndefined(byte configByte, ref ByteArray data)
        {
            if ((configByte & 0x11) == 0x11)
            {
                data.append_float_BE(Single.NaN);
                data.append_float_BE(Single.NaN);
            }
            if ((configByte & 0x12) == 0x12)
            {
                data.append_float_BE(Single.NaN);
                data.append_float_BE(Single.NaN);
            }
            if ((configByte & 0x14) == 0x14)
            {
                data.append_float_BE(Single.NaN);
                data.append_float_BE(Single.NaN);
            }
            if ((configByte & 0x18) == 0x18)
            {
                data.append_float_BE(Single.NaN);
                data.append_float_BE(Single.NaN);
            }
        }

        public override void AfterConstruction()
        {

        }
    }
}
