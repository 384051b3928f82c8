/*
 * Parses and builds two fixed-length replies of the SMY-Z recorder: a 52-byte status block and a
 * 75-byte block of THD bytes and harmonic amplitudes. SmyzStatus reads its fields in one pass from
 * offset 0, mostly big-endian, and toByteArray writes them back in the same order; SETSIMON packs
 * a 26-byte subset of the configuration in a different order. Setting RecordMode, PwrConf, IConf
 * or AuxConf recomputes the derived Config mask: SetConfigPFCos builds its low byte and
 * SetConfigPower the bits above. The other methods turn the record counters, the last and start
 * times and the decimal-nibble record period into record times, record numbers and record lengths.
 */
using DevExpress.Xpo;
using QUADETOR.Types;
using System;

namespace QUADETOR.Structures.SMY_Z
{
    /// <summary>
    /// instance odpovědi na dotaz o status
    /// </summary>
    [NonPersistent]
    public class SmyzStatus : QuadetorStructure
    {

        /// <summary>
        /// delka bytearraye, ktera predstavuje tuto strukturu
        /// </summary>
        public const int Length = 52;

        /// <summary>
        /// výpadky EEPROM, časová základa závady
        /// </summary>
        private byte _RamErr;

        /// <summary>
        /// bit0-3: nálezy TAF při statrování, bit3:časová základna zápis do FileSys došlo k chybě zápisu
        /// </summary>
        private byte _WHDafs;

        /// <summary>
        /// výpadky napětí
        /// </summary>
        private byte _PWOffs;

        /// <summary>
        /// konfigurace sbíraných veličin podmínka pro START
        /// </summary>
        private byte _RecordMode;

        /// <summary>
        /// schéma napojení PZ, způsob integrace
        /// </summary>
        private UInt16 _PwrConf;

        /// <summary>
        /// Bit 3 gates the current terms in SetConfigPFCos and GetArchiveLength; bits 0-1 feed
        /// SetConfigPFCos, and bits 0-2 feed GetArchiveLength.
        /// </summary>
        private UInt32 _IConf;
        private byte _UConf;
        private byte _FrConf;
        private byte _TConf;
        /// <summary>
        /// Bit 1 selects which three-bit group of Config SetConfigPFCos fills.
        /// </summary>
        private byte _AuxConf;

        private byte _HDOTrigLevel;

        /// <summary>
        /// When MaxRecs equals NoRecs, GetTimeOfRec, GetFirstTime and GetRecByTime take their
        /// wrap-around branch.
        /// </summary>
        private UInt32 _MaxRecs;

        private UInt32 _NoRecs;

        private UInt32 _CurrRecNo;

        private DateTime _LastRecTime;

        private DateTime _StartRecTime;

        /// <summary>
        /// Two bytes of record interval. RecorPeriod reads them as decimal-digit nibbles, while
        /// RecIntU16 reads them as one big-endian number. The array stays null until it is parsed
        /// or set.
        /// </summary>
        private byte[] _RecInt;

        private UInt16 _DeviceNo;
        private byte _NoteBookSize;
        private byte _DeviceType;
        private byte _SoftVersion;
        /// <summary>
        /// Bits 0-23 are counted as harmonics, or, when bit 25 is set, bits 0-4 hold the count
        /// directly. Bits 28-31 set the channel multiplier.
        /// </summary>
        private UInt32 _THDConf;

        /// <summary>
        /// Derived mask rebuilt by SetConfigPFCos (low byte) and SetConfigPower (the bits above).
        /// It is neither read from nor written to any byte array.
        /// </summary>
        [NonPersistent]
        protected UInt32 _Config;

        /// <summary>
        /// konstruktor, loguje chybu na invalidni bajty
        /// </summary>
        /// <param name="structure"></param>
        public SmyzStatus(ByteArray structure)
        {
            // Parses at once. The session-only and parameterless constructors leave RecInt null,
            // so RecIntU16, RecorPeriod and toByteArray need it set first.
            fromByteArray(structure);
        }

        public SmyzStatus(Session session) : base(session)
        { }

        public SmyzStatus()
        {}

        public SmyzStatus(ByteArray structure, Session session) : base(session)
        {
            fromByteArray(structure);
        }

        /// <summary>
        /// Rezervováno
        /// </summary>
        public byte Reserve5 { get; set; }

        /// <summary>
        /// Rezervováno
        /// </summary>
        public byte Reserve6 { get; set; }


        /// <summary>
        /// parsovani z bajtu
        /// </summary>
        /// <param name="structure"></param>
        public override void fromByteArray(ByteArray structure)
        {
            // Checks the input against the fixed 52-byte length before any read.
            ByteArray.checkNullAndLength(structure, "SmyzStatus", Length);

            // Reads from offset 0 wherever the counter was left before.
            structure.counter = 0;

            // Layout: 0..3 single bytes, 4..5 PwrConf, 6..9 IConf, 10..15 single bytes, 16..27
            // three 32-bit counters, 28..39 two 6-byte times, 40..41 RecInt, 42..43 DeviceNo,
            // 44..47 single bytes, 48..51 THDConf.
            RamErr = structure.read_u8();
            WHDafs = structure.read_u8();
            PWOffs = structure.read_u8();
            // RecordMode is set before PwrConf, so SetConfigPower runs once with the old PwrConf
            // and again on the next line with the new one; only the second result remains.
            RecordMode = structure.read_u8();
            PwrConf = structure.read_u16_BE();
            // Read with read_u32 rather than the _BE variant. toByteArray uses the matching
            // append_u32, so the byte order is the same in both directions.
            IConf = structure.read_u32();
            UConf = structure.read_u8();
            FrConf = structure.read_u8();
            TConf = structure.read_u8();
            // Setting AuxConf reruns SetConfigPFCos with the IConf already read, so Config's low
            // byte is final from here on.
            AuxConf = structure.read_u8();
            HDOTrigLevel = structure.read_u8();
            Reserve5 = structure.read_u8();
            MaxRecs = structure.read_u32_BE();
            NoRecs = structure.read_u32_BE();
            CurrRecNo = structure.read_u32_BE();
            LastRecTime = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
            StartRecTime = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
            RecInt = new byte[2];
            RecInt = structure.read_ByteArray(2).bytes;
            DeviceNo = structure.read_u16_BE();
            NoteBookSize = structure.read_u8();
            DeviceType = structure.read_u8();
            SoftVersion = structure.read_u8();
            Reserve6 = structure.read_u8();
            THDConf = structure.read_u32_BE();
        }

      

        public byte RamErr
        {
            get { return _RamErr; }
            set { SetPropertyValue("RamErr", ref _RamErr, value); }
        }

        [NonPersistent]
        public byte WHDafs
        {
            get { return _WHDafs; }
            set { SetPropertyValue("WHDafs", ref _WHDafs, value); }
        }

        public byte PWOffs
        {
            get { return _PWOffs; }
            set { SetPropertyValue("PWOffs", ref _PWOffs, value); }
        }

        public byte RecordMode
        {
            get { return _RecordMode; }
            set
            {
                // Assigns the field directly instead of through SetPropertyValue, then rebuilds
                // Config.
                _RecordMode = value;
                SetConfigPower();
            }
        }
        public UInt16 PwrConf
        {
            get { return _PwrConf; }
            set
            {
                _PwrConf = value;
                SetConfigPower();
            }
        }

        public UInt32 IConf
        {
            get { return _IConf; }
            set
            {
                _IConf = value;
                SetConfigPFCos();
            }
        }


        public byte UConf
        {
            get { return _UConf; }
            set { SetPropertyValue("UConf", ref _UConf, value); }
        }

        public byte FrConf
        {
            get { return _FrConf; }
            set { SetPropertyValue("FrConf", ref _FrConf, value); }
        }

        public byte TConf
        {
            get { return _TConf; }
            set { SetPropertyValue("TConf", ref _TConf, value); }
        }

        public byte AuxConf
        {
            get { return _AuxConf; }
            set
            {
                _AuxConf = value;
                SetConfigPFCos();
            }
        }

        [NonPersistent]
        public byte HDOTrigLevel
        {
            get { return _HDOTrigLevel; }
            set { SetPropertyValue("HDOTrigLevel", ref _HDOTrigLevel, value); }
        }

        [NonPersistent]
        public UInt32 MaxRecs
        {
            get { return _MaxRecs; }
            set { SetPropertyValue("MaxRecs", ref _MaxRecs, value); }
        }

        [NonPersistent]
        public UInt32 NoRecs
        {
            get { return _NoRecs; }
            set { SetPropertyValue("NoRecs", ref _NoRecs, value); }
        }

        [NonPersistent]
        public UInt32 CurrRecNo
        {
            get { return _CurrRecNo; }
            set { SetPropertyValue("CurrRecNo", ref _CurrRecNo, value); }
        }

        [NonPersistent]
        public DateTime LastRecTime
        {
            get { return _LastRecTime; }
            set { SetPropertyValue("LastRectime", ref _LastRecTime, value); }
        }

        [NonPersistent]
        public DateTime StartRecTime
        {
            get { return _StartRecTime; }
            set { SetPropertyValue("StartRectime", ref _StartRecTime, value); }
        }

        /// <summary>
        /// časování ukládání - 0x3456,  3h56 min
        /// </summary>
        [NonPersistent]
        public byte[] RecInt
        {
            get { return _RecInt; }
            set { SetPropertyValue("RecInt", ref _RecInt, value); }
        }

        /// <summary>
        /// doba zaznamu v [s]
        /// </summary>
        public UInt16 RecIntU16
        {
            // Example: RecInt 0x12 0x34 gives 0x1234 = 4660.
            get { return (UInt16)((RecInt[0] << 8) + RecInt[1]); }
            set
            {
                // Replaces the array rather than writing into the old one, so a caller holding the
                // previous array keeps its old bytes.
                RecInt = new byte[2];
                RecInt[0] = (byte)(value >> 8);
                RecInt[1] = (byte)(value & 0xff);
            }
        }

        public UInt16 DeviceNo
        {
            get { return _DeviceNo; }
            set { SetPropertyValue("DeviceNo", ref _DeviceNo, value); }
        }

        public byte NoteBookSize
        {
            get { return _NoteBookSize; }
            set { SetPropertyValue("NoteBookSize", ref _NoteBookSize, value); }
        }

        public byte DeviceType
        {
            get { return _DeviceType; }
            set { SetPropertyValue("DeviceType", ref _DeviceType, value); }
        }

        public byte SoftVersion
        {
            get { return _SoftVersion; }
            set { SetPropertyValue("SoftVersion", ref _SoftVersion, value); }
        }

        public UInt32 THDConf
        {
            get { return _THDConf; }
            set { SetPropertyValue("THDConf", ref _THDConf, value); }
        }

        [NonPersistent]
        public UInt32 Config
        {
            // Read-only here; it changes only through the four setters that call SetConfigPFCos or
            // SetConfigPower, or through subclasses writing _Config.
            get { return _Config; }

        }



        public void SetConfigPFCos()
        {
            // Clears bits 0-7 and keeps the bits that SetConfigPower wrote.
            _Config &= 0xffffff00;

            if ((_IConf & 0x08) == 0x08)
            {
                // A phase value of 1, 2 or 3 becomes bitvalue 1, 3 or 7, one bit per phase. A
                // value of 0 adds nothing, so the cleared low byte stays zero.
                UInt32 phases = (_IConf & 0x03);

                if (phases != 0)
                {
                    UInt32 bitvalue = 1;

                    if (phases > 1)
                        bitvalue |= 2;
                    if (phases > 2)
                        bitvalue |= 4;

                    // With AuxConf bit 1 clear the bits land at 0-2; with it set they land at 3-5.
                    // Example: IConf 0x0A and AuxConf 0x02 give phases 2, bitvalue 3 and low byte
                    // 0x18.
                    if ((_AuxConf & 0x02) == 0)
                        _Config |= bitvalue;
                    else
                        _Config |= (bitvalue << 3);

                }
            }
        }
        public void SetConfigPower()
        {
            // Keeps only the low byte that SetConfigPFCos wrote.
            _Config &= 0xff;
            UInt32 type = 0;

            // PwrConf bit 2 overrides bits 0-1 and selects 0x800. Otherwise bits 0-1 choose 0,
            // 0x100, 0x300 or 0xF00; after masking with 3 the default case cannot be reached.
            if ((_PwrConf & 4) == 4)//4P
                type = 2048;
            else
                switch (_PwrConf & 3)
                {//3P
                    case 0:
                        type = 0;		// 3 x P
                        break;
                    case 1:
                        type = 0x0100;	// 3 x Q
                        break;
                    case 2:
                        type = 0x300;	// 3 x S
                        break;
                    case 3:
                        type = 0xf00;	// 3 x Pc
                        break;
                    default:
                        break;
                }



            // A zero type adds nothing, so Config keeps only its low byte.
            if (type != 0)                          // None
            {
                // With RecordMode bit 7 clear and PwrConf bit 3 set, the pattern is repeated 12
                // bits higher; for example, 0x100 becomes 0x100100.
                if (((RecordMode & 0x80) != 0x80) && ((_PwrConf & 0x8) == 0x8)) // not sum and sum in Pa
                    type |= (type << 0x0c);

                // RecordMode bits 6-7 choose the shift: 0x00 none, 0x40 four bits, 0x80 eight
                // bits. 0xC0 matches no case and adds nothing. Example: PwrConf 1 with RecordMode
                // 0x40 gives Config bits 0x1000.
                switch (_RecordMode & 0xC0)
                {
                    case 0x00:
                        _Config |= type;
                        break;
                    case 0x40:
                        _Config |= (type << 4);
                        break;
                    case 0x80:
                        _Config |= (type << 8);
                        break;
                }

            }
        }

        /// <summary>
        /// Writes the fields in exactly the order and widths fromByteArray reads them, into a new
        /// 52-byte array. The layout holds only if each time encodes to 6 bytes and RecInt holds 2
        /// bytes.
        /// </summary>
        public override ByteArray toByteArray()
        {
            ByteArray structure = new ByteArray(Length);
            structure.counter = 0;


            structure.append_u8(RamErr);
            structure.append_u8(WHDafs);
            structure.append_u8(PWOffs);
            structure.append_u8(RecordMode);
            structure.append_u16_BE(PwrConf);
            structure.append_u32(IConf);
            structure.append_u8(UConf);
            structure.append_u8(FrConf);
            structure.append_u8(TConf);
            structure.append_u8(AuxConf);

            structure.append_u8(HDOTrigLevel);
            structure.append_u8(Reserve5);
            structure.append_u32_BE(MaxRecs);
            structure.append_u32_BE(NoRecs);
            structure.append_u32_BE(CurrRecNo);
            structure.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(LastRecTime));
            structure.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(StartRecTime));
            // RecInt must be non-null; its whole array is appended.
            structure.append_ByteArray(RecInt);
            structure.append_u16_BE(DeviceNo);
            structure.append_u8(NoteBookSize);
            structure.append_u8(DeviceType);
            structure.append_u8(SoftVersion);
            structure.append_u8(Reserve6);
            structure.append_u32_BE(THDConf);

            return structure;
        }

        
        /// <summary>
        /// Packs a 26-byte configuration record in its own order: IConf (4), the four config bytes,
        /// HDOTrigLevel, Reserve5, RecInt (2), StartRecTime (6), RecordMode, PwrConf (2), Reserve6
        /// and THDConf (4). The counters, LastRecTime and identification bytes are left out.
        /// </summary>
        public ByteArray SETSIMON()
        {
            ByteArray structure = new ByteArray(26); //26
            structure.counter = 0; 
            
            structure.append_u32(IConf);
            structure.append_u8(UConf);
            structure.append_u8(FrConf);
            structure.append_u8(TConf);
            structure.append_u8(AuxConf);

            structure.append_u8(HDOTrigLevel);  
            structure.append_u8(Reserve5);
            structure.append_ByteArray(RecInt);
            structure.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(StartRecTime));

            structure.append_u8(RecordMode);
            structure.append_u16_BE(PwrConf);
            structure.append_u8(Reserve6); 
            structure.append_u32_BE(THDConf);

            return structure;
        }

        /// <summary>
        /// doba zaznamu v [s]
        /// </summary>
        public int RecorPeriod
        {
            // Treats each nibble as a decimal digit, with minutes in the first byte and seconds in
            // the second: 0x12 0x34 gives 1*600 + 2*60 + 3*10 + 4 = 754 seconds. Throws if RecInt
            // is null.
            get { return ((RecInt[0] >> 4) * 10 * 60) + ((RecInt[0] & 0xf) * 60) + ((RecInt[1] >> 4) * 10) + (RecInt[1] & 0x0f); }
        }

        /// <summary>
        /// vrací čas pro zadaný protokol
        /// </summary>
        /// <param name="rec">cislo archivu</param>
        /// <returns>pridany cas pro dany archiv</returns>
        public DateTime GetTimeOfRec(Int32 rec)
        {
            // Offsets LastRecTime by whole record periods counted from CurrRecNo. rec minus the
            // unsigned counters is computed as long, so negative offsets are kept.
            if (MaxRecs == NoRecs)
            {
                // Example with period 60 and CurrRecNo 10: rec 8 gives 8 - 10 + 1 = -1, so
                // LastRecTime minus 60 s. Above CurrRecNo, MaxRecs is also subtracted; with
                // MaxRecs 100, rec 15 gives -94 periods.
                if (rec <= CurrRecNo)
                    return LastRecTime.AddSeconds(RecorPeriod * (rec - CurrRecNo + 1));
                else
                    return LastRecTime.AddSeconds(RecorPeriod * (rec - MaxRecs - CurrRecNo + 1));
            }
            else
            {
                return LastRecTime.AddSeconds(RecorPeriod * (rec - CurrRecNo + 1));
            }
        }

        /// <summary>
        /// vrací rozsah prvního archivu pro datum a čas
        /// </summary>
        /// <returns></returns>
        public DateTime GetFirstTime()
        {
            // Reserve5 bit 0 returns StartRecTime directly, skipping the period arithmetic.
            if ((Reserve5 & 1) == 1)
                return StartRecTime;

            // Otherwise steps back (count - 1) periods from LastRecTime, using MaxRecs when full
            // and CurrRecNo when not. Example: not full, CurrRecNo 10, period 60 gives LastRecTime
            // minus 540 s.
            if (MaxRecs == NoRecs)
                return LastRecTime.AddSeconds(RecorPeriod * (-(int)MaxRecs + 1));
            else
                return LastRecTime.AddSeconds(RecorPeriod * (-(int)CurrRecNo + 1));
        }

        /// <summary>
        /// vrací predpokładáné číslo archivu pro daný datum a čas
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public Int32 GetRecByTime(DateTime time)
        {
            // A time after LastRecTime makes diff negative, so rec turns negative and ret exceeds
            // CurrRecNo.
            TimeSpan diff = LastRecTime - time;

            // Float division truncated toward zero, so partial periods are dropped; RecorPeriod
            // must be nonzero. Example: 300 s before LastRecTime at period 60 gives 5, and with
            // CurrRecNo 10, ret is 5.
            int rec = (int)((float)diff.TotalSeconds / RecorPeriod);
            int ret = (int)CurrRecNo - rec;

            if (MaxRecs == NoRecs)
            {
                // cislo je zaporne, archiv osetren na zacatku
                if (ret < 0)
                {
                    // A negative result is wrapped by adding MaxRecs. If it then lands at or below
                    // CurrRecNo it moves to CurrRecNo + 1, or to 0 when that reaches MaxRecs.
                    // Example with MaxRecs 100 and CurrRecNo 10: -5 becomes 95, while -100 becomes
                    // 0 and then 11.
                    ret += (int)MaxRecs;
                    if (ret <= CurrRecNo)
                    {
                        ret = (int)CurrRecNo + 1;
                        if (ret >= MaxRecs)
                            ret = 0;
                    }
                }
                return ret;
            }
            else
            {
                // Without the wrap-around branch, times before the first record clamp to record 0.
                if (ret < 0)
                    ret = 0;

                return ret;
            }
        }

        /// <summary>
        /// Returns the harmonic count times the channel multiplier, both taken from THDConf.
        /// </summary>
        public ushort getHarmLength()
        {
            UInt32 CODE = this.THDConf;
            byte num_of_harm = 0;
            // Bit 25 switches from counting set bits 0-23 to reading the count from bits 0-4
            // (0..31).
            if ((CODE & (1 << 25)) > 0) // Kod pro odecet THD v RMCOSPhi
            {
                num_of_harm = (byte)(CODE & 31);
            }
            else
            {
                for (int i = 0; i < 24; i++)
                {
                    if ((CODE & (1 << i)) > 0)
                    {
                        num_of_harm++;
                    }
                }
            }

            // Bits 28-29 give 0, 1 or 3 (2 is mapped to 3). Bits 30-31 add 3 when they hold 2,
            // otherwise their own value. Example: both fields 2 and five harmonic bits set give 6
            // * 5 = 30.
            byte co_se_mereny = (byte)((CODE >> 28) & 0x3);
            if (co_se_mereny == 2) co_se_mereny = 3;
            byte co_se_mereny2 = (byte)((CODE >> 30) & 0x3);
            if (co_se_mereny2 == 2)
                co_se_mereny += 3;
            else co_se_mereny += co_se_mereny2;

            return (ushort)(co_se_mereny * num_of_harm);
        }


        /// <summary>
        /// Vrací délku zaznamu na zaklade zkonfigurovanych parametru
        /// archiveType: typ archivu, 0-standard, 1-harmonicke
        /// 
        /// </summary>
        public int GetArchiveLength(byte archiveType)
        {
            // Any nonzero archive type returns the fixed 17; only type 0 is computed from the
            // configuration.
            if (archiveType > 0)
                return 17;

            uint nofi = IConf & 7; //bity 0-3, vycteni prumer, (0-7)
            int len = (int)nofi;
            int nofu = UConf & 7;
            len = len + nofu;
            // Example: IConf 0x0B and UConf 3 give (3 + 3) * 2 = 12.
            len *= 2;       // I U delky

            // When bit 3 is set, nofi is added again, capped at 3; the example adds 3 and reaches
            // 15.
            if ((IConf & 0x08) == 0x08)		// mereni proudu je povoleno ?
            {
                if (nofi < 4)
                {
                    len += (int)nofi;
                }
                else
                {
                    len += 3;
                }
            }

            // Only FrConf bit 0 and TConf bits 0-3 count; with FrConf 1 and TConf 1 the example
            // reaches 17.
            len += (FrConf & 1);		// Frequency
            len += (TConf & 0x0f);		// temperature


            int registrace = 0;
            // Same PwrConf decoding and doubling condition as SetConfigPower, but counting
            // registers: bit 2 gives 1, otherwise bits 0-1 give 0..3.
            if ((PwrConf & 4) == 4)
                registrace = 1;		// 3 x P
            else
                registrace = (PwrConf & 3);

            if (((RecordMode & 0x80) != 0x80) && ((PwrConf & 0x8) == 0x8)) // not sum and sum in Pa
                registrace *= 2;
            
            // Adds four per register; PwrConf 1 without doubling adds 4, so the example becomes
            // 21.
            len += registrace * 4;		// four registers value: load, return and 2 * reactive

            uint nofharm = 0;
            // Repeats getHarmLength's decoding, so the two must be changed together.
            UInt32 Code = this.THDConf;
            if ((Code & (1 << 25)) > 0) // Kod pro odecet THD v RMCOSPhi
            {
                nofharm = (byte)(Code & 31);
            }
            else
            {
                for (int i = 0; i < 24; i++)
                {
                    if ((Code & (1 << i)) > 0)
                    {
                        nofharm++;
                    }
                }
            }

            byte co_se_mereny = (byte)((Code >> 28) & 0x3);
            if (co_se_mereny == 2) co_se_mereny = 3;
            byte co_se_mereny2 = (byte)((Code >> 30) & 0x3);
            if (co_se_mereny2 == 2)
                co_se_mereny += 3;
            else co_se_mereny += co_se_mereny2;
            // Adds one per channel on top of channels times harmonics; 6 channels and 5 harmonics
            // add 36.
            len += (int)co_se_mereny * (int)nofharm + (int)co_se_mereny;
            // Reserve5 bit 0, the same bit that makes GetFirstTime return StartRecTime, adds 4
            // more.
            if ((Reserve5 & 1) != 0)
                len = len + 4;

            return len;
        }
    }

    /// <summary>
    /// obecný povel, STARS, jakou se nedotazuje, přítomnost THD a harmonických
    /// </summary>
    public class SmyzTHDAHar : QuadetorStructure
    {

        private byte[] _THD;

        /// <summary>
        /// Three rows of 24 amplitudes, stored one row after another from offset 3.
        /// </summary>
        private byte[,] _Har;

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="structure"></param>
        public SmyzTHDAHar(ByteArray structure)
        {
            fromByteArray(structure);
        }

        /// <summary>
        /// parsovani z bajtu
        /// </summary>
        /// <param name="structure"></param>
        public override void fromByteArray(ByteArray structure)
        {
            // Fixed 75 bytes: 3 THD bytes plus 3 * 24 harmonic bytes.
            ByteArray.checkNullAndLength(structure, "SmyzTHDAHar", 75);
            structure.counter = 0;

            THD = new byte[3];
            THD = structure.read_ByteArray(3).bytes;

            // Row i, column j comes from offset 3 + i * 24 + j; for example, row 1, column 0 is at
            // offset 27.
            Har = new byte[3, 24];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 24; j++)
                    Har[i, j] = structure.read_u8();
        }

        /// <summary>
        /// THD jednotlivych fazi, vyji a nuly
        /// </summary>
        public byte[] THD
        {
            get { return _THD; }
            set { SetPropertyValue("THD", ref _THD, value); }
        }

        /// <summary>
        /// amplitudy harmonických, pole [3, 24]
        /// </summary>
        public byte[,] Har
        {
            get { return _Har; }
            set { SetPropertyValue("Har", ref _Har, value); }
        }

        /// <summary>
        /// prevod do bajtu
        /// </summary>
        public override ByteArray toByteArray()
        {
            // THD is appended whole, so it must hold exactly 3 bytes to keep the layout. Har must
            // be at least [3, 24], or the indexing below throws.
            ByteArray structure = new ByteArray(75);
            structure.counter = 0;
            structure.append_ByteArray(THD);

            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 24; j++)
                    structure.append_u8(Har[i, j]);

            return structure;
        }
    }
}
