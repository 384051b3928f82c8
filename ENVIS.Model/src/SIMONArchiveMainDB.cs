/*
 * Parses one SIMON archive main block from a ByteArray and writes it back in the same byte layout.
 * The full constructor reads the sections in a fixed order (U LN, U LL, I, U THD, I THD, P, P
 * fund, Q, Q fund, S, D, F, harmonics, flicker, unbalance, additional, DC), and toByteArray emits
 * the same order. Configuration bytes in conf.arcConfig decide which records exist. Block-level
 * values sit on this object, while per-set values go into up to sixteen SIMONSetDB objects held in
 * set1..set16 and handled as a group through the set array. A slot without a set still owns its
 * bytes: reading advances data.counter past them, and writing emits undefined placeholders, so
 * every later section stays at its offset.
 */
namespace ENVIS.Model
{
    using System;
    using QUADETOR.Structures;
    using QUADETOR.Structures.SMP;
    using DevExpress.Xpo;
    using DevExpress.Data.Filtering;

    /// <summary>
    /// Třída definuje hlavní blok archivu pro analyzátor SIMON.
    /// </summary>
    public class SIMONArchiveMainDB : SmpSimonMainDBBase
    {

        /// <summary> set1 archivu </summary>
        private SIMONSetDB _set1;

        /// <summary> set2 archivu </summary>
        private SIMONSetDB _set2;

        /// <summary> set3 archivu </summary>
        private SIMONSetDB _set3;
        /// <summary> set4 archivu </summary>
        private SIMONSetDB _set4;
        /// <summary> set5 archivu </summary>
        private SIMONSetDB _set5;
        /// <summary> set6 archivu </summary>
        private SIMONSetDB _set6;
        /// <summary> set7 archivu </summary>
        private SIMONSetDB _set7;
        /// <summary> set8 archivu </summary>
        private SIMONSetDB _set8;

        /// <summary> set9 archivu </summary>
        private SIMONSetDB _set9;
        /// <summary> set10 archivu </summary>
        private SIMONSetDB _set10;
        /// <summary> set11 archivu </summary>
        private SIMONSetDB _set11;
        /// <summary> set12 archivu </summary>
        private SIMONSetDB _set12;
        /// <summary> set13 archivu </summary>
        private SIMONSetDB _set13;
        /// <summary> set14 archivu </summary>
        private SIMONSetDB _set14;
        /// <summary> set15 archivu </summary>
        private SIMONSetDB _set15;
        /// <summary> set16 archivu </summary>
        private SIMONSetDB _set16;

        /// <summary> Klíč </summary>
        [QuantityDescript(null, null)]
        public SmpArchiveMainDBKey keyNP
        {
            // Read-only view of the key inherited from the base class; this property has no
            // setter.
            get { return this.key; }
        }

        /// <summary>
        /// Set 1.
        /// </summary>
        [QuantityDescript("", "", "", "F1", true)]
        [ArcConfigAtr("pocetCastiMask", 1)]
        public SIMONSetDB set1
        {
            // Before returning the set, the getter pushes this block's current conf and itself as
            // Main into it, so a caller sees a set wired to the configuration in force at the
            // moment of the read, even if conf was replaced after the set was stored.
            get
            {
                // An empty slot is returned as null; no set is created on demand.
                if (this._set1 != null)
                {
                    this._set1.conf = this.conf;
                    this._set1.Main = this;
                }
                return this._set1;
            }
            // Before the slot is overwritten, the set already stored here, not the incoming value,
            // receives this block's loadFromDB flag. The incoming value is stored as given, and
            // null clears the slot.
            set
            {
                if (this._set1 != null)
                {
                    this._set1.loadFromDB = this.loadFromDB;
                }
                this._set1 = value;
            }
        }

        /// <summary>
        /// Set 2.
        /// </summary>
        [QuantityDescript("", "", "", "F2", true)]
        [ArcConfigAtr("pocetCastiMask", 2)]
        public SIMONSetDB set2
        {
            // Same pattern as set1. Its ArcConfigAtr value 2 is bit 1; set N in general carries 1
            // << (N - 1), so the sixteen values occupy bits 0 to 15 without overlap.
            get
            {
                if (this._set2 != null)
                {
                    this._set2.conf = this.conf;
                    this._set2.Main = this;
                }
                return this._set2;
            }
            set
            {
                if (this._set2 != null)
                {
                    this._set2.loadFromDB = this.loadFromDB;
                }
                this._set2 = value;
            }
        }

        /// <summary>
        /// Set 3.
        /// </summary>
        [QuantityDescript("", "", "", "F3", true)]
        [ArcConfigAtr("pocetCastiMask", 4)]
        public SIMONSetDB set3
        {
            get
            {
                if (this._set3 != null)
                {
                    this._set3.conf = this.conf;
                    this._set3.Main = this;
                }
                return this._set3;
            }
            set
            {
                if (this._set3 != null)
                {
                    this._set3.loadFromDB = this.loadFromDB;
                }
                this._set3 = value;
            }
        }

        /// <summary>
        /// Set 4.
        /// </summary>
        [QuantityDescript("", "", "", "F4", true)]
        [ArcConfigAtr("pocetCastiMask", 8)]
        public SIMONSetDB set4
        {
            // set4 carries 8 = 1 << 3, following the same one-bit-per-set rule.
            get
            {
                if (this._set4 != null)
                {
                    this._set4.conf = this.conf;
                    this._set4.Main = this;
                }
                return this._set4;
            }
            set
            {
                if (this._set4 != null)
                {
                    this._set4.loadFromDB = this.loadFromDB;
                }
                this._set4 = value;
            }
        }

        /// <summary>
        /// Set 5.
        /// </summary>
        [QuantityDescript("", "", "", "F5", true)]
        [ArcConfigAtr("pocetCastiMask", 16)]
        public SIMONSetDB set5
        {
            get
            {
                if (this._set5 != null)
                {
                    this._set5.conf = this.conf;
                    this._set5.Main = this;
                }
                return this._set5;
            }
            set
            {
                if (this._set5 != null)
                {
                    this._set5.loadFromDB = this.loadFromDB;
                }
                this._set5 = value;
            }
        }

        /// <summary>
        /// Set 6.
        /// </summary>
        [QuantityDescript("", "", "", "F6", true)]
        [ArcConfigAtr("pocetCastiMask", 32)]
        public SIMONSetDB set6
        {
            get
            {
                if (this._set6 != null)
                {
                    this._set6.conf = this.conf;
                    this._set6.Main = this;
                }
                return this._set6;
            }
            set
            {
                if (this._set6 != null)
                {
                    this._set6.loadFromDB = this.loadFromDB;
                }
                this._set6 = value;
            }
        }


        /// <summary>
        /// Set 7.
        /// </summary>
        [QuantityDescript("", "", "", "F7", true)]
        [ArcConfigAtr("pocetCastiMask", 64)]
        public SIMONSetDB set7
        {
            get
            {
                if (this._set7 != null)
                {
                    this._set7.conf = this.conf;
                    this._set7.Main = this;
                }
                return this._set7;
            }
            set
            {
                if (this._set7 != null)
                {
                    this._set7.loadFromDB = this.loadFromDB;
                }
                this._set7 = value;
            }
        }

        /// <summary>
        /// Set 8.
        /// </summary>
        [QuantityDescript("", "", "", "F8", true)]
        [ArcConfigAtr("pocetCastiMask", 128)]
        public SIMONSetDB set8
        {
            // set8 carries 128 = 1 << 7, the top bit of the low byte.
            get
            {
                if (this._set8 != null)
                {
                    this._set8.conf = this.conf;
                    this._set8.Main = this;
                }
                return this._set8;
            }
            set
            {
                if (this._set8 != null)
                {
                    this._set8.loadFromDB = this.loadFromDB;
                }
                this._set8 = value;
            }
        }

        /// <summary>
        /// Set 9.
        /// </summary>
        [QuantityDescript("", "", "", "F9", true)]
        [ArcConfigAtr("pocetCastiMask", 256)]
        public SIMONSetDB set9
        {
            get
            {
                if (this._set9 != null)
                {
                    this._set9.conf = this.conf;
                    this._set9.Main = this;
                }
                return this._set9;
            }
            set
            {
                if (this._set9 != null)
                {
                    this._set9.loadFromDB = this.loadFromDB;
                }
                this._set9 = value;
            }
        }


        /// <summary>
        /// Set 10.
        /// </summary>
        [QuantityDescript("", "", "", "F10", true)]
        [ArcConfigAtr("pocetCastiMask", 512)]
        public SIMONSetDB set10
        {
            get
            {
                if (this._set10 != null)
                {
                    this._set10.conf = this.conf;
                    this._set10.Main = this;
                }
                return this._set10;
            }
            set
            {
                if (this._set10 != null)
                {
                    this._set10.loadFromDB = this.loadFromDB;
                }
                this._set10 = value;
            }
        }

        /// <summary>
        /// Set 11.
        /// </summary>
        [QuantityDescript("", "", "", "F11", true)]
        [ArcConfigAtr("pocetCastiMask", 1024)]
        public SIMONSetDB set11
        {
            get
            {
                if (this._set11 != null)
                {
                    this._set11.conf = this.conf;
                    this._set11.Main = this;
                }
                return this._set11;
            }
            set
            {
                if (this._set11 != null)
                {
                    this._set11.loadFromDB = this.loadFromDB;
                }
                this._set11 = value;
            }
        }

        /// <summary>
        /// Set 12.
        /// </summary>
        [QuantityDescript("", "", "", "F12", true)]
        [ArcConfigAtr("pocetCastiMask", 2048)]
        public SIMONSetDB set12
        {
            get
            {
                if (this._set12 != null)
                {
                    this._set12.conf = this.conf;
                    this._set12.Main = this;
                }
                return this._set12;
            }
            set
            {
                if (this._set12 != null)
                {
                    this._set12.loadFromDB = this.loadFromDB;
                }
                this._set12 = value;
            }
        }

        /// <summary>
        /// Set 13.
        /// </summary>
        [QuantityDescript("", "", "", "F13", true)]
        [ArcConfigAtr("pocetCastiMask", 4096)]
        public SIMONSetDB set13
        {
            get
            {
                if (this._set13 != null)
                {
                    this._set13.conf = this.conf;
                    this._set13.Main = this;
                }
                return this._set13;
            }
            set
            {
                if (this._set13 != null)
                {
                    this._set13.loadFromDB = this.loadFromDB;
                }
                this._set13 = value;
            }
        }

        /// <summary>
        /// Set 14.
        /// </summary>
        [QuantityDescript("", "", "", "F14", true)]
        [ArcConfigAtr("pocetCastiMask", 8192)]
        public SIMONSetDB set14
        {
            get
            {
                if (this._set14 != null)
                {
                    this._set14.conf = this.conf;
                    this._set14.Main = this;
                }
                return this._set14;
            }
            set
            {
                if (this._set14 != null)
                {
                    this._set14.loadFromDB = this.loadFromDB;
                }
                this._set14 = value;
            }
        }

        /// <summary>
        /// Set 15.
        /// </summary>
        [QuantityDescript("", "", "", "F15", true)]
        [ArcConfigAtr("pocetCastiMask", 16384)]
        public SIMONSetDB set15
        {
            get
            {
                if (this._set15 != null)
                {
                    this._set15.conf = this.conf;
                    this._set15.Main = this;
                }
                return this._set15;
            }
            set
            {
                if (this._set15 != null)
                {
                    this._set15.loadFromDB = this.loadFromDB;
                }
                this._set15 = value;
            }
        }

        /// <summary>
        /// Set 16.
        /// </summary>
        [QuantityDescript("", "", "", "F16", true)]
        [ArcConfigAtr("pocetCastiMask", 32768)]
        public SIMONSetDB set16
        {
            // set16 carries 32768 = 1 << 15, the highest of the sixteen single-bit values; the
            // constructor caps the number of sets at sixteen.
            get
            {
                if (this._set16 != null)
                {
                    this._set16.conf = this.conf;
                    this._set16.Main = this;
                }
                return this._set16;
            }
            set
            {
                if (this._set16 != null)
                {
                    this._set16.loadFromDB = this.loadFromDB;
                }
                this._set16 = value;
            }
        }

        /// <summary>
        /// Pole sad
        /// </summary>
        [NonPersistent]
        public SIMONSetDB[] set
        {
            // Every read builds a fresh 16-element array through the set1..set16 getters, so each
            // non-null entry has conf and Main refreshed. Writing into the returned array does not
            // change any slot; only assigning a whole array through the setter does.
            get { return new SIMONSetDB[] { set1, set2, set3, set4, set5, set6, set7, set8, set9, set10, set11, set12, set13, set14, set15, set16 }; }
            set
            {
                // All sixteen slots are cleared first through the property setters, so slots past
                // the end of a short array end up null instead of keeping old sets. Each set
                // leaving its slot receives loadFromDB on the way out.
                set1 = null;
                set2 = null;
                set3 = null;
                set4 = null;
                set5 = null;
                set6 = null;
                set7 = null;
                set8 = null;
                set9 = null;
                set10 = null;
                set11 = null;
                set12 = null;
                set13 = null;
                set14 = null;
                set15 = null;
                set16 = null;
                // A null array leaves all sixteen slots empty.
                if (value == null)
                {
                    return;
                }
                // Elements are copied by position up to index 15, and extra elements of a longer
                // array are ignored. Example: a 3-element array fills set1..set3 and leaves
                // set4..set16 null.
                if (value.Length > 0)
                    set1 = value[0];
                if (value.Length > 1)
                    set2 = value[1];
                if (value.Length > 2)
                    set3 = value[2];
                if (value.Length > 3)
                    set4 = value[3];
                if (value.Length > 4)
                    set5 = value[4];
                if (value.Length > 5)
                    set6 = value[5];
                if (value.Length > 6)
                    set7 = value[6];
                if (value.Length > 7)
                    set8 = value[7];
                if (value.Length > 8)
                    set9 = value[8];
                if (value.Length > 9)
                    set10 = value[9];
                if (value.Length > 10)
                    set11 = value[10];
                if (value.Length > 11)
                    set12 = value[11];
                if (value.Length > 12)
                    set13 = value[12];
                if (value.Length > 13)
                    set14 = value[13];
                if (value.Length > 14)
                    set15 = value[14];
                if (value.Length > 15)
                    set16 = value[15];
            }
        }

        #region Konstruktory

        /// <summary>
        /// Konstruktor načítáí hlavní blok archivu z databáze a z bloku měření
        /// </summary>
        /// <param name="data">blok měření</param>
        /// <param name="configs">reference na konfiguraci</param>
        /// <param name="session">session</param>
        /// <param name="measName">Reference na objekt MeasNameDB aby se pod ním dala archive uložit</param>
        public SIMONArchiveMainDB(ByteArray data, SmpConfigsDB configs, Session session, SmpMeasNameDB measName)
            : this(data, configs, session, measName, new ClassInfos(session, typeof(SIMONArchiveMainDB)), true, new bool[] { true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true }, true)
        {
        }

        /// <summary>
        /// Konstruktor načítáí hlavní blok archivu z databáze a z bloku měření
        /// </summary>
        /// <param name="data">blok měření</param>
        /// <param name="configs">reference na konfiguraci</param>
        /// <param name="session">session</param>
        /// <param name="measName">Reference na objekt MeasNameDB aby se pod ním dala archive uložit</param>
        /// <param name="cInfo">časy skončení a začátku bloků</param>
        public SIMONArchiveMainDB(ByteArray data, SmpConfigsDB configs, Session session, SmpMeasNameDB measName, ClassInfos cInfo, bool loadFromDB, bool[] isSet, bool NullSets)
            : base(session, measName, cInfo.Main)
        {
            // loadFromDB and conf are stored before any parsing. The set getters copy conf into
            // every set they return, and HarmDefinedValues reads conf.arcConfig near the end of
            // this constructor.
            this.loadFromDB = loadFromDB;
            this.conf = configs;
            SmpArcConfigDB arcConf = configs.arcConfig;
            // The set count comes from NumberOfActiveFeeders and is capped at 16 because only
            // set1..set16 exist. Example: a configuration reporting 20 yields 16 slots; one
            // reporting 0 yields an empty array, and every per-set loop below then does nothing.
            UInt16 setCount = (UInt16)arcConf.NumberOfActiveFeeders;
            if (setCount > 16) setCount = 16;
            SIMONSetDB[] sets = new SIMONSetDB[setCount];
            // Sethar[sn] starts false and becomes true when a per-set section for that set reports
            // data through setLoaded. When NullSets is true, it decides at the end which sets are
            // kept.
            bool[] Sethar = new bool[setCount];
            // With NullSets and an isSet mask, a slot is created only where its flag is true, and
            // slots past the end of isSet are also created. Example: setCount 3 with isSet {true,
            // false} creates sets 0 and 2 and leaves 1 null. Otherwise every slot up to setCount
            // gets a new set.
            if (NullSets && isSet != null)
            {
                for (int sn = 0; sn < setCount; sn++)
                {
                    if (sn >= isSet.Length || isSet[sn])
                    {
                        sets[sn] = new SIMONSetDB(this, sn);
                    }
                    Sethar[sn] = false;
                }
            }
            else
            {
                for (int sn = 0; sn < setCount; sn++)
                {
                    sets[sn] = new SIMONSetDB(this, sn);
                    Sethar[sn] = false;
                }
            }
            // The block-level MTNMTP helper is built for index 0 here; setMTN later gives each set
            // a helper for its own index.
            this.mtnMtp = new MTNMTP(configs, 0);
            // ReadProperties consumes the header fields at the front of data. Every following read
            // continues from data.counter, so the order of the sections below is the byte layout
            // itself and must stay identical to the order in toByteArray.
            this.ReadProperties(ref data);
            byte tmp;
            //1 U LN
            tmp = arcConf.uLN;
            // In most sections, a non-zero low four bits of the configuration byte switch a
            // quantity on, and bit 4 (value 16) adds a max and a min record after the average.
            // Example: uLN 0x13 reads avg, max and min; 0x03 reads only avg; 0x10 reads nothing.
            if ((tmp & 15) == 0)
            {
                this.avg_uLN = null;
            }
            else
            {
                this.avg_uLN = new SmpArchiveMainUDB(ref data, this.Session, tmp, cInfo.U);
            }
            // The max/min pair is read only when bit 4 and at least one low-nibble bit are both
            // set. The non-short-circuit | gives the same result as || here. Max is read before
            // min, and toByteArray writes them in that order.
            if ((tmp & 16) == 0 | (tmp & 15) == 0)
            {
                this.max_uLN = null;
                this.min_uLN = null;
            }
            else
            {

                this.max_uLN = new SmpArchiveMainUDB(ref data, Session, tmp, cInfo.U);
                this.min_uLN = new SmpArchiveMainUDB(ref data, Session, tmp, cInfo.U);
            }

            //2 U LL
            tmp = (byte)(arcConf.uLL & (byte)7);
            // For U LL the average is decided by the low three bits alone (uLL & 7), but its
            // reader still gets the full uLL byte. The max/min test below uses the low nibble of
            // the full byte. Example: uLL 0x18 reads no average but still reads max and min.
            if ((tmp & 7) == 0)
            {
                this.avg_uLL = null;
            }
            else
            {
                this.avg_uLL = new SmpArchiveMainUDB(ref data, Session, arcConf.uLL, cInfo.U);
            }
            tmp = arcConf.uLL;
            if ((tmp & 16) == 0 | (tmp & 15) == 0)
            {
                this.max_uLL = null;
                this.min_uLL = null;
            }
            else
            {
                this.max_uLL = new SmpArchiveMainUDB(ref data, Session, tmp, cInfo.U);
                this.min_uLL = new SmpArchiveMainUDB(ref data, Session, tmp, cInfo.U);
            }

            //3 I
            bool setLoaded = true;
            for (int sn = 0; sn < setCount; sn++)
            {
                tmp = (byte)arcConf.iL;
                if ((tmp & 15) == 0)
                {
                    // With the section switched off, nothing is read and an existing set's avg_iL
                    // is cleared.
                    if (sets[sn] != null)
                    {
                        sets[sn].avg_iL = null;
                    }
                }
                else
                {
                    if (sets[sn] != null)
                    {
                        // The avg reader reports through setLoaded. True marks the set as holding
                        // data. False with NullSets drops the set immediately, so its max/min
                        // bytes are skipped below instead of read.
                        sets[sn].avg_iL = new SmpArchiveMainIDB(ref data, Session, (byte)arcConf.iL, cInfo.I, out setLoaded);
                        if (setLoaded)
                        {
                            Sethar[sn] = true;
                        }
                        else if(NullSets)
                        {
                            sets[sn] = null;
                        }
                    }
                    else
                    {
                        // A slot without a set still owns its bytes. The cursor is advanced by the
                        // record length computed from the same configuration byte, which keeps
                        // every later section aligned.
                        data.counter += (UInt16)SmpArchiveMainIDB.GetLength((byte)arcConf.iL);
                    }
                }
                // For an absent set, the max and min are skipped as two more records of GetLength
                // bytes. Example: if GetLength(iL) is L and iL has bit 4 and a low bit set, an
                // absent set costs L + 2L = 3L bytes in total.
                if (sets[sn] == null)
                {
                    if ((tmp & 16) != 0 && (tmp & 15) != 0)
                    {
                        data.counter += (UInt16)(SmpArchiveMainIDB.GetLength((byte)arcConf.iL) * 2);
                    }
                }
                else if ((tmp & 16) == 0 | (tmp & 15) == 0)
                {
                    sets[sn].max_iL = null;
                    sets[sn].min_iL = null;
                }
                else
                {
                    // max_iL and min_iL use the overload without setLoaded, so only the average
                    // can mark the set in this section.
                    sets[sn].max_iL = new SmpArchiveMainIDB(ref data, Session, (byte)configs.arcConfig.iL, cInfo.I);
                    sets[sn].min_iL = new SmpArchiveMainIDB(ref data, Session, (byte)configs.arcConfig.iL, cInfo.I);
                }
            }
            //4 U THD
            tmp = arcConf.uTHD;
            // U THD is block-level and follows the same avg/max/min rule as U LN.
            if ((tmp & 15) == 0)
            {
                this.avg_uTHD = null;
            }
            else
            {
                this.avg_uTHD = new SmpArchiveMainTHDDB(ref data,Session, tmp,cInfo.THD);
            }
            if ((tmp & 16) == 0 | (tmp & 15) == 0)
            {
                this.max_uTHD = null;
                this.min_uTHD = null;
            }
            else
            {
                this.max_uTHD = new SmpArchiveMainTHDDB(ref data, Session, tmp, cInfo.THD);
                this.min_uTHD = new SmpArchiveMainTHDDB(ref data, Session, tmp, cInfo.THD);
            }
            //5 I THD
            int thdL;
            for (int sn = 0; sn < setCount; sn++)
            {
                // For an absent set, the skip is one THD record, or three when bit 4 adds max and
                // min. Example: GetLength(iTHD) = L gives L or 3L bytes.
                if (sets[sn] == null)
                {
                    tmp = (byte)arcConf.iTHD;
                    if ((tmp & 15) != 0)
                    {
                        thdL = SmpArchiveMainTHDDB.GetLength(tmp);
                        data.counter += (UInt16)((tmp & 16) == 0 ? thdL : thdL * 3);
                    }
                }
                else
                {
                    tmp = (byte)arcConf.iTHD;
                    if ((tmp & 15) == 0)
                    {
                        sets[sn].avg_iTHD = null;
                    }
                    else
                    {
                        sets[sn].avg_iTHD = new SmpArchiveMainTHDDB(ref data,Session, tmp,cInfo.THD, out setLoaded);
                        if (setLoaded) Sethar[sn] = true;
                    }
                    if ((tmp & 16) == 0 | (tmp & 15) == 0)
                    {
                        sets[sn].max_iTHD = null;
                        sets[sn].min_iTHD = null;
                    }
                    else
                    {
                        sets[sn].max_iTHD = new SmpArchiveMainTHDDB(ref data, Session, tmp, cInfo.THD);
                        sets[sn].min_iTHD = new SmpArchiveMainTHDDB(ref data, Session, tmp, cInfo.THD);
                    }
                }
            }
            //6 P
            for (int sn = 0; sn < setCount; sn++)
            {
                if (sets[sn] == null)
                {

                    // The skip for an absent set starts from GetLength, triples when bit 4 adds
                    // max and min, and doubles when bit 5 (value 32) is set. Example: GetLength =
                    // L with bits 4 and 5 set skips 6L bytes; with neither set, L.
                    tmp = arcConf.pwr;
                    if ((tmp & 15) != 0)
                    {
                        thdL = SmpArchiveMainPDB.GetLength(tmp);
                        if ((tmp & 16) != 0) thdL *= 3;
                        data.counter += (UInt16)((tmp & 32) == 0 ? thdL : thdL * 2);
                    }
                }
                else
                {
                    tmp = arcConf.pwr;
                    if ((tmp & 15) == 0)
                    {
                        sets[sn].avg_P = null;
                    }
                    else
                    {
                        // The P object is built from the configuration byte first, then filled by
                        // readFromBAwithPowerMinus. That call consumes the bytes and returns the
                        // paired minus object, which is stored next to it. Only the average uses
                        // the overload that reports setLoaded.
                        sets[sn].avg_P = new SmpArchiveMainPDB(arcConf.pwr, session, cInfo.P);
                        sets[sn].avg_Pminus = sets[sn].avg_P.readFromBAwithPowerMinus(ref data, out setLoaded);
                        if (setLoaded) Sethar[sn] = true;
                    }
                    if ((tmp & 16) == 0 | (tmp & 15) == 0)
                    {
                        sets[sn].max_P = null;
                        sets[sn].min_P = null;
                        sets[sn].max_Pminus = null;
                        sets[sn].min_Pminus = null;
                    }
                    else
                    {
                        // Within each set, max with its minus part is read before min with its
                        // minus part. toByteArray writes max before min through the static pair
                        // writer to keep this order.
                        sets[sn].max_P = new SmpArchiveMainPDB(arcConf.pwr, session, cInfo.P);
                        sets[sn].max_Pminus = sets[sn].max_P.readFromBAwithPowerMinus(ref data);
                        sets[sn].min_P = new SmpArchiveMainPDB(arcConf.pwr, session, cInfo.P);
                        sets[sn].min_Pminus = sets[sn].min_P.readFromBAwithPowerMinus(ref data);
                    }
                }
            }

            // 7 P fund
            for (int sn = 0; sn < setCount; sn++)
            {
                if (sets[sn] == null)
                {

                    // P fund repeats the P layout with pwrfh as the configuration byte, including
                    // the bit 5 doubling of the skip length.
                    tmp = arcConf.pwrfh;
                    if ((tmp & 15) != 0)
                    {
                        thdL = SmpArchiveMainPDB.GetLength(tmp);
                        if ((tmp & 16) != 0) thdL *= 3;
                        data.counter += (UInt16)((tmp & 32) == 0 ? thdL : thdL * 2);
                    }
                }
                else
                {
                    tmp = arcConf.pwrfh;
                    if ((tmp & 15) == 0)
                    {
                        sets[sn].avg_Pfh = null;
                    }
                    else
                    {
                        sets[sn].avg_Pfh = new SmpArchiveMainPDB(arcConf.pwrfh, session, cInfo.P);
                        sets[sn].avg_Pfhminus = sets[sn].avg_Pfh.readFromBAwithPowerMinus(ref data, out setLoaded);
                        if (setLoaded) Sethar[sn] = true;
                    }
                    if ((tmp & 16) == 0 | (tmp & 15) == 0)
                    {
                        sets[sn].max_Pfh = null;
                        sets[sn].min_Pfh = null;
                        sets[sn].max_Pfhminus = null;
                        sets[sn].min_Pfhminus = null;
                    }
                    else
                    {
                        sets[sn].max_Pfh = new SmpArchiveMainPDB(arcConf.pwrfh, session, cInfo.P);
                        sets[sn].max_Pfhminus = sets[sn].max_Pfh.readFromBAwithPowerMinus(ref data);
                        sets[sn].min_Pfh = new SmpArchiveMainPDB(arcConf.pwrfh, session, cInfo.P);
                        sets[sn].min_Pfhminus = sets[sn].min_Pfh.readFromBAwithPowerMinus(ref data);
                    }
                }
            }

            // 8 Q
            for (int sn = 0; sn < setCount; sn++)
            {
                if (sets[sn] == null)
                {
                    // Q repeats the same layout and skip arithmetic with the var byte.
                    tmp = arcConf.var;
                    if ((tmp & 15) != 0)
                    {
                        thdL = SmpArchiveMainPDB.GetLength(tmp);
                        if ((tmp & 16) != 0) thdL *= 3;
                        data.counter += (UInt16)((tmp & 32) == 0 ? thdL : thdL * 2);
                    }
                }
                else
                {
                    tmp = arcConf.var;
                    if ((tmp & 15) == 0)
                    {
                        sets[sn].avg_Q = null;
                    }
                    else
                    {
                        sets[sn].avg_Q = new SmpArchiveMainPDB(arcConf.var, session, cInfo.P);
                        sets[sn].avg_Qminus = sets[sn].avg_Q.readFromBAwithPowerMinus(ref data, out setLoaded);
                        if (setLoaded) Sethar[sn] = true;
                    }

                    if ((tmp & 16) == 0 | (tmp & 15) == 0)
                    {
                        sets[sn].max_Q = null;
                        sets[sn].min_Q = null;
                        sets[sn].max_Qminus = null;
                        sets[sn].min_Qminus = null;
                    }
                    else
                    {
                        sets[sn].max_Q = new SmpArchiveMainPDB(arcConf.var, session, cInfo.P);
                        sets[sn].max_Qminus = sets[sn].max_Q.readFromBAwithPowerMinus(ref data);
                        sets[sn].min_Q = new SmpArchiveMainPDB(arcConf.var, session, cInfo.P);
                        sets[sn].min_Qminus = sets[sn].min_Q.readFromBAwithPowerMinus(ref data);
                    }
                }
            }

            // 9 Q fund
            for (int sn = 0; sn < setCount; sn++)
            {
                if (sets[sn] == null)
                {

                    tmp = arcConf.varfh;
                    if ((tmp & 15) != 0)
                    {
                        thdL = SmpArchiveMainPDB.GetLength(tmp);
                        if ((tmp & 16) != 0) thdL *= 3;
                        data.counter += (UInt16)((tmp & 32) == 0 ? thdL : thdL * 2);
                    }
                }
                else
                {
                    tmp = arcConf.varfh;
                    if ((tmp & 15) == 0)
                    {
                        sets[sn].avg_Qfh = null;
                    }
                    else
                    {
                        // Q fund passes the local tmp, which already equals varfh, to the record
                        // constructors, so the value is the same as passing the field.
                        sets[sn].avg_Qfh = new SmpArchiveMainPDB(tmp, session, cInfo.P);
                        sets[sn].avg_Qfhminus = sets[sn].avg_Qfh.readFromBAwithPowerMinus(ref data, out setLoaded);
                        if (setLoaded) Sethar[sn] = true;
                    }

                    if ((tmp & 16) == 0 | (tmp & 15) == 0)
                    {
                        sets[sn].max_Qfh = null;
                        sets[sn].min_Qfh = null;
                        sets[sn].max_Qfhminus = null;
                        sets[sn].min_Qfhminus = null;
                    }
                    else
                    {
                        sets[sn].max_Qfh = new SmpArchiveMainPDB(tmp, session, cInfo.P);
                        sets[sn].max_Qfhminus = sets[sn].max_Qfh.readFromBAwithPowerMinus(ref data);
                        sets[sn].min_Qfh = new SmpArchiveMainPDB(tmp, session, cInfo.P);
                        sets[sn].min_Qfhminus = sets[sn].min_Qfh.readFromBAwithPowerMinus(ref data);
                    }
                }
            }

            // 10 S
            for (int sn = 0; sn < setCount; sn++)
            {
                if (sets[sn] == null)
                {
                    // S has no minus part here: the skip for an absent set is L or 3L with no bit
                    // 5 doubling, and the records are read directly from data.
                    tmp = arcConf.VA;
                    if ((tmp & 15) != 0)
                    {
                        thdL = SmpArchiveMainPDB.GetLength(tmp);
                        data.counter += (UInt16)((tmp & 16) == 0 ? thdL : thdL * 3);
                    }
                }
                else
                {
                    tmp = arcConf.VA;
                    if ((tmp & 15) == 0)
                    {
                        sets[sn].avg_S = null;
                    }
                    else
                    {
                        // The S and D readers receive configs.Session rather than this block's
                        // session argument.
                        sets[sn].avg_S = new SmpArchiveMainPDB(ref data, arcConf.VA, configs.Session, cInfo.P, out setLoaded);
                        if (setLoaded) Sethar[sn] = true;
                    }
                    if ((tmp & 16) == 0 | (tmp & 15) == 0)
                    {
                        sets[sn].max_S = null;
                        sets[sn].min_S = null;
                    }
                    else
                    {
                        sets[sn].max_S = new SmpArchiveMainPDB(ref data, arcConf.VA, configs.Session, cInfo.P);
                        sets[sn].min_S = new SmpArchiveMainPDB(ref data, arcConf.VA, configs.Session, cInfo.P);
                    }
                }
            }

            // 11 D
            for (int sn = 0; sn < setCount; sn++)
            {
                if (sets[sn] == null)
                {
                    // D mirrors S, using arcConf.D for both the enable test and the skip length.
                    tmp = arcConf.D;
                    if ((tmp & 15) != 0)
                    {
                        thdL = SmpArchiveMainPDB.GetLength(tmp);
                        data.counter += (UInt16)((tmp & 16) == 0 ? thdL : thdL * 3);
                    }
                }
                else
                {
                    tmp = arcConf.D;
                    if ((tmp & 15) == 0)
                    {
                        sets[sn].avg_D = null;
                    }
                    else
                    {
                        sets[sn].avg_D = new SmpArchiveMainPDB(ref data, arcConf.D, configs.Session, cInfo.P, out setLoaded);
                        if (setLoaded) Sethar[sn] = true;
                    }

                    if ((tmp & 16) == 0 | (tmp & 15) == 0)
                    {
                        sets[sn].max_D = null;
                        sets[sn].min_D = null;
                    }
                    else
                    {
                        sets[sn].max_D = new SmpArchiveMainPDB(ref data, arcConf.D, configs.Session, cInfo.P);
                        sets[sn].min_D = new SmpArchiveMainPDB(ref data, arcConf.D, configs.Session, cInfo.P);
                    }
                }
            }

            // 12 F
            tmp = arcConf.FreqAnal;
            // F is parsed by SmpArchiveMainfDB, which gets data without ref along with the whole
            // arcConf and this block. It is stored as fdb and stays null when the low nibble of
            // FreqAnal is zero.
            if ((tmp & 15) == 0)
            {
                this.fdb = null;
            }
            else
            {
                this.fdb = new SmpArchiveMainfDB(data, arcConf, session, this, cInfo.f);
            }

            //Harmonics
            this.HarmBA = data.read_Bytes((int)arcConf.getHarmLength());

            // 14 Flick
            tmp = arcConf.flicker;
            // The harmonics just before this were taken as an undecoded slice of getHarmLength
            // bytes into HarmBA; only HarmDefinedValues looks inside it. Flicker is read when any
            // bit of 119 (binary 01110111, bits 0-2 and 4-6) is set in the flicker byte.
            if ((tmp & 119) == 0)
            {
                this.flikr = null;
            }
            else
            {
                this.flikr = new SmpArchiveMainFlickerDB(ref data, session, this, cInfo.Flicker);
            }

            //15 Unbalance
            tmp = (byte)arcConf.unbalance;
            // Unbalance is controlled by bit 0 alone. When it is off, the block-level Ufh and
            // fiUfh and each present set's Ifh and fiIfh are cleared, and no bytes are consumed.
            if ((tmp & 1) == 0)
            {
                this.Ufh = null;
                this.fiUfh = null;
                for (int sn = 0; sn < setCount; sn++)
                {
                    if (sets[sn] != null)
                    {
                        sets[sn].Ifh = null;
                        sets[sn].fiIfh = null;
                    }
                }
            }
            else
            {
                // The layout is Ufh, one Ifh per set, fiUfh, then one fiIfh per set. Ufh and Ifh
                // are read with the fixed configuration 15 rather than a byte from arcConf.
                this.Ufh = new SmpArchiveMainUDB(ref data, session, 15, cInfo.U);
                for (int sn = 0; sn < setCount; sn++)
                {
                    if (sets[sn] == null)
                    {
                        // An absent set's Ifh is skipped with GetLength(15), the length the reader
                        // would use for the same configuration.
                        data.counter += (UInt16)SmpArchiveMainIDB.GetLength(15);
                    }
                    else
                    {
                        sets[sn].Ifh = new SmpArchiveMainIDB(ref data, session, 15, cInfo.I, out setLoaded);
                        if (setLoaded) Sethar[sn] = true;
                    }
                }
                this.fiUfh = new SmpArchiveMainFiDB(ref data, session, cInfo.Fi);
                for (int sn = 0; sn < setCount; sn++)
                {
                    if (sets[sn] == null)
                    {
                        // An absent set's fiIfh is skipped as 8 bytes, the fixed size this code
                        // uses for one fi record.
                        data.counter += 8;
                    }
                    else
                    {
                        sets[sn].fiIfh = new SmpArchiveMainFiDB(ref data, session, cInfo.Fi);
                    }
                }

            }
            //16 Additional
            this.additional = (arcConf.Function1 & 247) == 0 ? null : new SmpArchiveMainAdditionalDB(data, session, (byte)arcConf.Function1, cInfo.Additional);
            // 25 DC
            this.Udc = (arcConf.uS & 15) == 0 ? null : new SmpArchiveMainDCDB(ref data, session, (byte)arcConf.uS, cInfo.DC,cInfo.DCMM);
            // Just before this, additional is read when Function1 has any bit other than bit 3 set
            // (247 = 0xF7). Udc and then Idc follow when the low nibble of uS or iS is non-zero,
            // and each is passed both cInfo.DC and cInfo.DCMM.
            this.Idc = (arcConf.iS & 15) == 0 ? null : new SmpArchiveMainDCDB(ref data, session, (byte)arcConf.iS, cInfo.DC, cInfo.DCMM);
            // Pruning runs only with NullSets. A set is kept if some section reported data for it
            // or, failing that, if its harmonics hold a defined value.
            if (NullSets)
            {
                // HarmBA is decoded only when at least one kept set still has no reported data;
                // otherwise the harmonics check is not needed.
                bool harnotAll = false;
                for (int sn = 0; sn < sets.Length; sn++)
                {
                    if (sets[sn] != null && !Sethar[sn])
                    {
                        harnotAll = true;
                        break;
                    }
                }
                if (harnotAll)
                {
                    var harDef = this.HarmDefinedValues();
                    // The loop is bounded by both lengths. HarmDefinedValues returns an empty
                    // array when it fails, and otherwise sizes its result from
                    // NumberOfActiveFeeders without the cap of 16. With an empty result, no set
                    // gets through on its harmonics.
                    for (int sn = 0; sn < harDef.Length && sn < sets.Length; sn++)
                    {
                        if (sets[sn] != null && harDef[sn])
                        {
                            Sethar[sn] = true;
                        }
                    }
                }
                // Any set still without data is dropped, so toByteArray will write undefined
                // placeholders for that slot.
                for (int sn = 0; sn < sets.Length; sn++)
                {
                    if (sets[sn] != null && !Sethar[sn])
                    {
                        sets[sn] = null;
                    }
                }
            }
            // Assigning through the set property clears all sixteen slots, fills the first
            // setCount from sets and leaves the rest null.
            this.set = sets;
        }

        /// <summary>
        /// Reports which of the sixteen slots hold a set. The result has the shape of the isSet
        /// argument of the full constructor, where a false entry keeps that slot's set from being
        /// created.
        /// </summary>
        public bool[] IsSets()
        {
            var sets = this.set;
            bool[] ret = new bool[sets.Length];
            for (int i = 0; i < sets.Length; i++)
            {
                ret[i] = sets[i] != null;
            }
            return ret;
        }

        /// <summary>
        /// Decides, for each set, whether the raw harmonics slice holds any defined value. It walks
        /// HarmBA in the archive's order and compares the first 16-bit big-endian word of each
        /// per-set record with a sentinel.
        /// </summary>
        private bool[] HarmDefinedValues()
        {
            try
            {
                var arcConf = this.conf.arcConfig;
                UInt16 setCount = (UInt16)arcConf.NumberOfActiveFeeders;
                // Unlike the constructor, this sizes the result from NumberOfActiveFeeders without
                // capping it at 16.
                bool[] ret = new bool[setCount];
                for (int sn = 0; sn < setCount; sn++)
                {
                    ret[sn] = false;
                }
                byte degree = arcConf.harm_degree;
                // Values per record: with bit 7 clear, half of the low six bits plus one; with bit
                // 7 set, the low six bits plus one. Example: degree 0x0A gives 10 / 2 + 1 = 6, and
                // degree 0x8A gives 10 + 1 = 11.
                int degInt = ((0x80 & degree) == 0 ? ((degree & 63) / 2) : (degree & 0x3f)) + 1;
                if (degInt < 1)
                {
                    return ret;
                }
                byte har = arcConf.harm;
                byte inthar = arcConf.interharm;
                // Parsing runs on a separate ByteArray built from HarmBA; HarmBA is only read
                // here.
                var HarmBArash = new ByteArray(this.HarmBA);
                // Each value takes two bytes, so a record is degInt * 2 bytes. HarFull skips a
                // whole record, and HarSet is what remains after the first word has been read.
                // Example: degInt 6 gives 12-byte records, HarFull 12 and HarSet 10.
                degInt *= 2;
                UInt16 HarFull = (UInt16)degInt;
                UInt16 HarSet = (UInt16)(degInt - 2);

                // Bits 0-3 of harm select records that are not per set. They come first and are
                // skipped whole.
                for (int ven = 0; ven < 4; ven++)
                {
                    if ((har & 1 << ven) != 0)
                    {
                        HarmBArash.counter += HarFull;
                    }
                }
                // Bits 4-7 of harm select per-set records, grouped by set and then by bit. A first
                // word other than 65535 marks the set, and the rest of the record is skipped so
                // the next record starts aligned.
                for (int sn = 0; sn < setCount; sn++)
                {
                    for (int ven = 0; ven < 4; ven++)
                    {
                        if ((har & 16 << ven) != 0)
                        {
                            if (HarmBArash.read_u16_BE() != 65535) ret[sn] = true;
                            HarmBArash.counter += HarSet;
                        }
                    }
                }
                // The interharm byte repeats the same two-stage layout: whole records for bits 0-3
                // are skipped, then per-set records for bits 4-7 are checked.
                for (int ven = 0; ven < 4; ven++)
                {
                    if ((inthar & 1 << ven) != 0)
                    {
                        HarmBArash.counter += HarFull;
                    }
                }
                for (int sn = 0; sn < setCount; sn++)
                {
                    for (int ven = 0; ven < 4; ven++)
                    {
                        if ((inthar & 16 << ven) != 0)
                        {
                            if (HarmBArash.read_u16_BE() != 65535) ret[sn] = true;
                            HarmBArash.counter += HarSet;
                        }
                    }
                }
                // When bit 6 of harm_degree is set, a third per-set series follows, selected by
                // the high bits of harm. Here the sentinel for an undefined first word is 32767
                // rather than 65535.
                if ((degree & 64) != 0)
                {
                    for (int sn = 0; sn < setCount; sn++)
                    {
                        for (int ven = 0; ven < 4; ven++)
                        {
                            if ((har & 16 << ven) != 0)
                            {
                                if (HarmBArash.read_u16_BE() != 32767) ret[sn] = true;
                                HarmBArash.counter += HarSet;
                            }
                        }
                    }
                }

                return ret;
            }
            catch(Exception ex)
            {
                // Any exception while walking the slice is logged and turns into an empty array,
                // which the constructor treats as no set having defined harmonics.
                QuadetorStructure.log.Error("Error while read Harmonics", ex);
            }
            return new bool[0];
        }

        #endregion

        #region Výstup

        /// <summary>
        /// Funkce převádí data do binárního formátu dle legendy archivu
        /// </summary>
        public override QUADETOR.Structures.ByteArray toByteArray()
        {
            // The buffer is sized from getArchiveLength and filled from position 0. A single zero
            // byte comes before the header written by PropertiesToByteArray, and the sections then
            // follow in the order the constructor reads them.
            SmpArcConfigDB arcConfig = this.conf.arcConfig;
            ByteArray ret = new ByteArray((int)arcConfig.getArchiveLength());
            ret.counter = 0;
            ret.append_u8(0);
            this.PropertiesToByteArray(ref ret);
            Session unitSession = this.Session;
            var sets = this.set;
            // count is the active set count, capped at the sixteen entries of sets; this is the
            // same bound the constructor uses.
            int count = arcConfig.NumberOfActiveFeeders;
            if (count > sets.Length) count = sets.Length;
            byte tmp;
            //1 U LN
            tmp = arcConfig.uLN;
            // A missing value is replaced by an undefined placeholder built from the configuration
            // byte, so the written layout does not depend on which objects happen to be null.
            if (this.avg_uLN == null)
            {
                SmpArchiveMainUDB.AddBAUndefined(arcConfig.uLN, ref ret);
            }
            else
            {
                this.avg_uLN.toByteArray(ref ret);
            }

            // Here the max/min pair is written whenever bit 4 is set; the low nibble is not tested
            // as it is when reading.
            if ((tmp & 16) != 0)
            {
                if (this.max_uLN == null)
                {
                    SmpArchiveMainUDB.AddBAUndefined(arcConfig.uLN, ref ret);
                }
                else
                {
                    this.max_uLN.toByteArray(ref ret);
                }
                if (this.min_uLN == null)
                {
                    SmpArchiveMainUDB.AddBAUndefined(arcConfig.uLN, ref ret);
                }
                else
                {
                    this.min_uLN.toByteArray(ref ret);
                }
            }


            //2 U LL
            tmp = (byte)(arcConfig.uLL & 7);
            // The U LL placeholders are built from uLL & 7, while present records write
            // themselves. Bit 4 of the full byte decides whether max and min follow.
            if (this.avg_uLL == null)
            {
                SmpArchiveMainUDB.AddBAUndefined(tmp, ref ret);
            }
            else
            {
                this.avg_uLL.toByteArray(ref ret);
            }
            if ((arcConfig.uLL & 16) != 0)
            {

                if (this.max_uLL == null)
                {
                    SmpArchiveMainUDB.AddBAUndefined(tmp, ref ret);
                }
                else
                {
                    this.max_uLL.toByteArray(ref ret);
                }
                if (this.min_uLL == null)
                {
                    SmpArchiveMainUDB.AddBAUndefined(tmp, ref ret);
                }
                else
                {
                    this.min_uLL.toByteArray(ref ret);
                }
            }
            //3 I
            for (int sn = 0; sn < count; sn++)
            {
                tmp = (byte)arcConfig.iL;
                // An absent set gets the full run of placeholders it would otherwise have: avg,
                // then max and min when bit 4 is set. This keeps later sets at their expected
                // offsets.
                if (sets[sn] == null)
                {
                    SmpArchiveMainIDB.AddBAUndefined(arcConfig.iL, ref ret);
                    if ((tmp & 16) != 0)
                    {
                        SmpArchiveMainIDB.AddBAUndefined(arcConfig.iL, ref ret);
                        SmpArchiveMainIDB.AddBAUndefined(arcConfig.iL, ref ret);
                    }
                }
                else
                {
                    if (sets[sn].avg_iL == null)
                    {
                        SmpArchiveMainIDB.AddBAUndefined(arcConfig.iL, ref ret);
                    }
                    else
                    {
                        sets[sn].avg_iL.toByteArray(ref ret);
                    }

                    if ((tmp & 16) != 0)
                    {

                        // Max is written before min, matching the read order.
                        if (sets[sn].max_iL == null)
                        {
                            SmpArchiveMainIDB.AddBAUndefined(arcConfig.iL, ref ret);
                        }
                        else
                        {
                            sets[sn].max_iL.toByteArray(ref ret);
                        }
                        if (sets[sn].min_iL == null)
                        {
                            SmpArchiveMainIDB.AddBAUndefined(arcConfig.iL, ref ret);
                        }
                        else
                        {
                            sets[sn].min_iL.toByteArray(ref ret);
                        }
                    }
                }
            }
            //4 U THD
            tmp = arcConfig.uTHD;
            if (this.avg_uTHD == null)
            {
                SmpArchiveMainTHDDB.AddBAUndefined(arcConfig.uTHD, ref ret);
            }
            else
            {
                this.avg_uTHD.toByteArray(ref ret);
            }

            if ((tmp & 16) != 0)
            {

                if (this.max_uTHD == null)
                {
                    SmpArchiveMainTHDDB.AddBAUndefined(arcConfig.uTHD, ref ret);
                }
                else
                {
                    this.max_uTHD.toByteArray(ref ret);
                }
                if (this.min_uTHD == null)
                {
                    SmpArchiveMainTHDDB.AddBAUndefined(arcConfig.uTHD, ref ret);
                }
                else
                {
                    this.min_uTHD.toByteArray(ref ret);
                }
            }
            //5 I THD
            for (int sn = 0; sn < count; sn++)
            {
                tmp = (byte)arcConfig.iTHD;
                // I THD uses the same avg/max/min scheme per set, with placeholders sized from
                // iTHD.
                if (sets[sn] == null)
                {
                    SmpArchiveMainTHDDB.AddBAUndefined(arcConfig.iTHD, ref ret);
                    if ((tmp & 16) != 0)
                    {
                        SmpArchiveMainTHDDB.AddBAUndefined(arcConfig.iTHD, ref ret);
                        SmpArchiveMainTHDDB.AddBAUndefined(arcConfig.iTHD, ref ret);
                    }
                }
                else
                {

                    if (sets[sn].avg_iTHD == null)
                    {
                        SmpArchiveMainTHDDB.AddBAUndefined(arcConfig.iTHD, ref ret);
                    }
                    else
                    {
                        sets[sn].avg_iTHD.toByteArray(ref ret);
                    }

                    if ((tmp & 16) != 0)
                    {
                        if (sets[sn].max_iTHD == null)
                        {
                            SmpArchiveMainTHDDB.AddBAUndefined(arcConfig.iTHD, ref ret);
                        }
                        else
                        {
                            sets[sn].max_iTHD.toByteArray(ref ret);
                        }
                        if (sets[sn].min_iTHD == null)
                        {
                            SmpArchiveMainTHDDB.AddBAUndefined(arcConfig.iTHD, ref ret);
                        }
                        else
                        {
                            sets[sn].min_iTHD.toByteArray(ref ret);
                        }
                    }
                }
            }
            //6 P
            for (int sn = 0; sn < count; sn++)
            {
                tmp = arcConfig.pwr;
                if (sets[sn] == null)
                {
                    // Power sections go through the static SmpArchiveMainPDB.toByteArray, which
                    // receives the value, its minus part and the configuration byte. Two nulls
                    // produce the record for an absent set.
                    SmpArchiveMainPDB.toByteArray(ref ret, null, null, tmp);
                    if ((tmp & 16) != 0)
                    {
                        SmpArchiveMainPDB.toByteArray(ref ret, null, null, tmp);
                        SmpArchiveMainPDB.toByteArray(ref ret, null, null, tmp);
                    }
                }
                else
                {

                    SmpArchiveMainPDB.toByteArray(ref ret, sets[sn].avg_P, sets[sn].avg_Pminus,tmp);
                    if ((tmp & 16) != 0)
                    {
                        SmpArchiveMainPDB.toByteArray(ref ret, sets[sn].max_P, sets[sn].max_Pminus, tmp);
                        SmpArchiveMainPDB.toByteArray(ref ret, sets[sn].min_P, sets[sn].min_Pminus, tmp);
                    }
                }
            }
            //7 P Fundamental
            for (int sn = 0; sn < count; sn++)
            {
                tmp = arcConfig.pwrfh;
                if (sets[sn] == null)
                {
                    SmpArchiveMainPDB.toByteArray(ref ret, null, null,tmp);
                    if ((tmp & 16) != 0)
                    {
                        SmpArchiveMainPDB.toByteArray(ref ret, null, null, tmp);
                        SmpArchiveMainPDB.toByteArray(ref ret, null, null, tmp);
                    }
                }
                else
                {
                    // P fund, Q and Q fund repeat this pair scheme with pwrfh, var and varfh.
                    SmpArchiveMainPDB.toByteArray(ref ret, sets[sn].avg_Pfh, sets[sn].avg_Pfhminus, tmp);
                    if ((tmp & 16) != 0)
                    {
                        SmpArchiveMainPDB.toByteArray(ref ret, sets[sn].max_Pfh, sets[sn].max_Pfhminus,tmp);
                        SmpArchiveMainPDB.toByteArray(ref ret, sets[sn].min_Pfh, sets[sn].min_Pfhminus, tmp);
                    }
                }
            }
            //8 Q
            for (int sn = 0; sn < count; sn++)
            {
                tmp = arcConfig.var;
                if (sets[sn] == null)
                {
                    SmpArchiveMainPDB.toByteArray(ref ret, null, null, tmp);
                    if ((tmp & 16) != 0)
                    {
                        SmpArchiveMainPDB.toByteArray(ref ret, null, null, tmp);
                        SmpArchiveMainPDB.toByteArray(ref ret, null, null, tmp);
                    }
                }
                else
                {
                    SmpArchiveMainPDB.toByteArray(ref ret, sets[sn].avg_Q, sets[sn].avg_Qminus, tmp);
                    if ((tmp & 16) != 0)
                    {
                        SmpArchiveMainPDB.toByteArray(ref ret, sets[sn].max_Q, sets[sn].max_Qminus, tmp);
                        SmpArchiveMainPDB.toByteArray(ref ret, sets[sn].min_Q, sets[sn].min_Qminus, tmp);
                    }
                }
            }
            //9 Q Fundamental
            for (int sn = 0; sn < count; sn++)
            {
                tmp = arcConfig.varfh;
                if (sets[sn] == null)
                {
                    SmpArchiveMainPDB.toByteArray(ref ret, null, null, tmp);
                    if ((tmp & 16) != 0)
                    {
                        SmpArchiveMainPDB.toByteArray(ref ret, null, null, tmp);
                        SmpArchiveMainPDB.toByteArray(ref ret, null, null, tmp);
                    }
                }
                else
                {
                    SmpArchiveMainPDB.toByteArray(ref ret, sets[sn].avg_Qfh, sets[sn].avg_Qfhminus, tmp);
                    if ((tmp & 16) != 0)
                    {
                        SmpArchiveMainPDB.toByteArray(ref ret, sets[sn].max_Qfh, sets[sn].max_Qfhminus, tmp);
                        SmpArchiveMainPDB.toByteArray(ref ret, sets[sn].min_Qfh, sets[sn].min_Qfhminus, tmp);
                    }
                }
            }
            //10 S
            for (int sn = 0; sn < count; sn++)
            {
                tmp = arcConfig.VA;
                if (sets[sn] == null)
                {
                    // S and D are written through AddBAUndefined or their own toByteArray without
                    // a minus part, matching how they were read.
                    SmpArchiveMainPDB.AddBAUndefined(arcConfig.VA, ref ret);
                    if ((tmp & 16) != 0)
                    {
                        SmpArchiveMainPDB.AddBAUndefined(arcConfig.VA, ref ret);
                        SmpArchiveMainPDB.AddBAUndefined(arcConfig.VA, ref ret);
                    }
                }
                else
                {
                    if (sets[sn].avg_S == null)
                    {
                        SmpArchiveMainPDB.AddBAUndefined(arcConfig.VA, ref ret);
                    }
                    else
                    {
                        sets[sn].avg_S.toByteArray(ref ret);
                    }
                    if ((tmp & 16) != 0)
                    {
                        if (sets[sn].max_S == null)
                        {
                            SmpArchiveMainPDB.AddBAUndefined(arcConfig.VA, ref ret);
                        }
                        else
                        {
                            sets[sn].max_S.toByteArray(ref ret);
                        }
                        if (sets[sn].min_S == null)
                        {
                            SmpArchiveMainPDB.AddBAUndefined(arcConfig.VA, ref ret);
                        }
                        else
                        {
                            sets[sn].min_S.toByteArray(ref ret);
                        }
                    }
                }
            }
            //11 D
            for (int sn = 0; sn < count; sn++)
            {
                tmp = arcConfig.D;
                if (sets[sn] == null)
                {
                    SmpArchiveMainPDB.AddBAUndefined(arcConfig.D, ref ret);
                    if ((tmp & 16) != 0)
                    {
                        SmpArchiveMainPDB.AddBAUndefined(arcConfig.D, ref ret);
                        SmpArchiveMainPDB.AddBAUndefined(arcConfig.D, ref ret);
                    }
                }
                else
                {
                    if (sets[sn].avg_D == null)
                    {
                        SmpArchiveMainPDB.AddBAUndefined(arcConfig.D, ref ret);
                    }
                    else
                    {
                        sets[sn].avg_D.toByteArray(ref ret);
                    }

                    if ((tmp & 16) != 0)
                    {

                        if (sets[sn].max_D == null)
                        {
                            SmpArchiveMainPDB.AddBAUndefined(arcConfig.D, ref ret);
                        }
                        else
                        {
                            sets[sn].max_D.toByteArray(ref ret);
                        }
                        if (sets[sn].min_D == null)
                        {
                            SmpArchiveMainPDB.AddBAUndefined(arcConfig.D, ref ret);
                        }
                        else
                        {
                            sets[sn].min_D.toByteArray(ref ret);
                        }
                    }
                }
            }
            //12 F
            if (this.fdb == null)
            {
                // The F placeholder depends on FreqAnal. A present fdb writes itself with the
                // whole arcConfig, just as it was parsed with it.
                SmpArchiveMainfDB.AddBAUndefined(arcConfig.FreqAnal, ref ret);
            }
            else
            {
                this.fdb.toByteArray(ref ret, arcConfig);
            }
            // HarmBA is appended as it is; nothing here re-encodes the harmonics.
            ret.append_ByteArray(this.HarmBA);
            //14 Flicker
            if (this.flikr == null)
            {
                SmpArchiveMainFlickerDB.AddBAUndefined(arcConfig.flicker, ref ret);
            }
            else
            {
                this.flikr.toByteArray(ref ret);
            }
            // The unbalance group is written whenever the unbalance byte is non-zero, in the read
            // order: Ufh, per-set Ifh, fiUfh, per-set fiIfh.
            if (arcConfig.unbalance > 0)
            {
                //15 unbalance
                if (this.Ufh == null)
                {
                    // The undefined form is sized with the fixed value 15, as reading uses.
                    SmpArchiveMainUDB.AddBAUndefined(15, ref ret);
                }
                else
                {
                    this.Ufh.toByteArray(ref ret);
                }
                for (int sn = 0; sn < count; sn++)
                {
                    // A set that is absent or has no Ifh gets a placeholder built with the fixed
                    // configuration 15.
                    if (sets[sn] == null || sets[sn].Ifh == null)
                    {
                        SmpArchiveMainIDB.AddBAUndefined(15, ref ret);
                    }
                    else
                    {
                        sets[sn].Ifh.toByteArray(ref ret);
                    }
                }
                if (this.fiUfh == null)
                {
                    SmpArchiveMainFiDB.AddBAUndefined(ref ret);
                }
                else
                {
                    this.fiUfh.toByteArray(ref ret);
                }
                for (int sn = 0; sn < count; sn++)
                {
                    // Absent sets or missing fiIfh values get an fi placeholder, which takes no
                    // configuration byte.
                    if (sets[sn] == null || sets[sn].fiIfh == null)
                    {
                        SmpArchiveMainFiDB.AddBAUndefined(ref ret);
                    }
                    else
                    {
                        sets[sn].fiIfh.toByteArray(ref ret);
                    }
                }
            }
            //16 Additional
            if ((arcConfig.Function1 & 247) > 0)
            {
                // If the additional section is enabled but no object is stored, a new
                // SmpArchiveMainAdditionalDB carrying only the configuration byte is written, so
                // the section keeps its place.
                if (this.additional == null)
                {
                    new SmpArchiveMainAdditionalDB(this.Session) { cfg = (byte)arcConfig.Function1 }.toByteArray(ret);
                }
                else
                {
                    this.additional.toByteArray(ret);
                }
            }
            //DC
            if ((arcConfig.uS & 15) != 0)
            {
                // AddBA receives the DC object, which may be null, together with the configuration
                // byte, and chooses between value and placeholder itself.
                SmpArchiveMainDCDB.AddBA(this.Udc, arcConfig.uS, ref ret);
            }
            if ((arcConfig.iS & 15) != 0)
            {
                SmpArchiveMainDCDB.AddBA(this.Idc, arcConfig.iS, ref ret);
            }
            // genCrc runs after every section has been appended, so whatever it derives covers the
            // whole block.
            ret.genCrc();
            return ret;
        }

        #endregion

        #region SmpArchiveMainDB Members

        /// <summary>
        /// Constructor used with only a session. It parses nothing and fills no slots; OnLoaded
        /// builds the MTNMTP helpers after a database load.
        /// </summary>
        public SIMONArchiveMainDB(Session session) : base(session)
        {
        }

        #endregion


        /// <summary>
        /// Gives each present set an MTNMTP for its own index. The block then reuses set 0's helper
        /// or, when there is no set 0, builds one for index 0. The fixed 16 in the loop is correct
        /// because the set getter returns sixteen entries.
        /// </summary>
        public void setMTN()
        {
            var sets = this.set;
            for (int sn = 0; sn < 16; sn++)
            {
                if (sets[sn] != null)
                {
                    sets[sn].mtnMtp = new MTNMTP(conf, sn);
                }
            }
            if (sets[0] != null)
            {
                this.mtnMtp = sets[0].mtnMtp;
            }
            else
            {
                this.mtnMtp = new MTNMTP(conf, 0);
            }
        }

        /// <summary>
        /// Converts this block through the base first, then each present set; empty slots are
        /// skipped.
        /// </summary>
        internal override void ConvertToDelayed()
        {
            base.ConvertToDelayed();
            foreach (var item in set)
            {
                if (item != null)
                {
                    item.ConvertToDelayed();
                }
            }
        }

        /// <summary>
        /// After the object is loaded, setMTN rebuilds the helpers from conf, and HarmChanged and
        /// HarmRChanged are set true whatever values they held before.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            this.setMTN();
            this.HarmChanged = true;
            this.HarmRChanged = true;
        }
    }
}
