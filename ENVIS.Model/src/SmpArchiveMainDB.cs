/*
 * Converts one main archive record from an SMP measuring device between the device byte layout and
 * an XPO persistent object, in both directions. The parsing constructor reads a byte stream block
 * by block, and each block is read only when the archive config bytes say it is present.
 * toByteArray writes the same layout back, puts placeholder bytes where a block is absent and ends
 * with a CRC. Each stored quantity is a property that reads either XPO delayed storage or a
 * private field, depending on loadFromDB. The property then fills in the returned child's scaling
 * context and config byte from the shared conf and mtnMtp, so both must be set before any getter
 * runs. Read-only properties derive signed power totals, cos φ, power factor, TID and symmetrical
 * components from these children. Static factories build records from value arrays or live
 * readings, and OnLoaded restores mtnMtp after a database load.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using QUADETOR.Types;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace ENVIS.Model
{
    /// <summary>
    /// Members such as avg_uLN, uTHD, fdb, HarmBA, flikr, Ufh, fiUfh, Udc, Idc, additional, conf,
    /// mtnMtp, key and loadFromDB are not declared here, so they come from SmpSimonMainDBBase. This
    /// class adds current, current THD, power, apparent and distortion power, fundamental current
    /// phasors and every quantity derived from them.
    /// </summary>
    public class SmpArchiveMainDB : SmpSimonMainDBBase
    {
        /// <summary>
        /// Both descriptor arguments are null, so keyNP carries no quantity name or unit, unlike
        /// the measurement properties below.
        /// </summary>
        [QuantityDescriptAttribute((string)null, (string)null)]
        public SmpArchiveMainDBKey keyNP
        {
            // Returns the inherited key object itself, with no copy, so changes made through keyNP
            // change the record's key. keyNP has no setter, and the factories assign key directly.
            get
            {
                return key;
            }
        }

        #region SmpArchiveMainIDB
        /// <summary>
        /// Backing fields hold the current children while loadFromDB is false, as in FromActData
        /// and the value-array factories. ConvertToDelayed later copies them into delayed storage
        /// through the setters.
        /// </summary>
        private SmpArchiveMainIDB _avg_iL;
        private SmpArchiveMainIDB _min_iL;
        private SmpArchiveMainIDB _max_iL;
        /// <summary>
        /// DelayedAttribute makes XPO fetch this child only when it is first read. In ArcConfigAtr,
        /// average entries pass 0 while min and max entries pass 0x10, the flag the parsing
        /// constructor tests before it reads max and min blocks.
        /// </summary>
        [DelayedAttribute]
        [QuantityDescriptAttribute("IL", "A", "I", "avg", true), SMP.ArcConfigAtr("iL", 0)]
        public SmpArchiveMainIDB avg_iL
        {
            get
            {
                // When loadFromDB is set, values live in XPO delayed storage; otherwise they live
                // in the private field. Getter and setter must agree on which one is used.
                var result = this.loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainIDB>("avg_iL") : _avg_iL;
                if (result != null)
                {
                    // Scaling context and config are pushed into the child on every read, because
                    // a delayed-loaded child does not carry them.
                    result.mtn = this.mtnMtp;
                    // The full iL config byte is passed, flag bits included, cast to byte. By
                    // contrast, the constructor gives line-to-line voltage children only the
                    // masked channel bits.
                    result.configByte = (byte)this.conf.arcConfig.iL;
                }
                // Returns null unchanged when the block was not archived or never set, so every
                // caller, including toByteArray, has to handle null.
                return result;
            }
            // The setter writes to only one store. If loadFromDB changes after a value is set, the
            // getter reads the other store and does not see that value until ConvertToDelayed
            // moves it.
            set
            {
                if (this.loadFromDB) SetDelayedPropertyValue<SmpArchiveMainIDB>("avg_iL", value); 
                else this._avg_iL = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("IL", "A", "I", "min", true), SMP.ArcConfigAtr("iL", 0x10)]
        public SmpArchiveMainIDB min_iL
        {
            get
            {
                // Same store selection as avg_iL. Min and max share the single iL config byte, so
                // they always report the same channel set as the average.
                var result = this.loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainIDB>("min_iL") : _min_iL;
                if (result != null)
                {
                    // mtnMtp is copied on every read, not once at construction, so a later change
                    // to the record's mtnMtp reaches children that were already loaded.
                    result.mtn = this.mtnMtp;
                    result.configByte = (byte)this.conf.arcConfig.iL;
                }
                return result;
            }
            set
            {
                if (this.loadFromDB) SetDelayedPropertyValue<SmpArchiveMainIDB>("min_iL", value); else this._min_iL = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("IL", "A", "I", "max", true), SMP.ArcConfigAtr("iL", 0x10)]
        public SmpArchiveMainIDB max_iL
        {
            get
            {
                // Max current block. The parser reads it from the stream before the min block, but
                // here it is only fetched from the selected store.
                var result = this.loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainIDB>("max_iL") : _max_iL;
                if (result != null)
                {
                    result.mtn = this.mtnMtp; 
                    result.configByte = (byte)this.conf.arcConfig.iL;
                }
                return result;
            }
            set
            {
                if (this.loadFromDB) SetDelayedPropertyValue<SmpArchiveMainIDB>("max_iL", value); else this._max_iL = value;
            }
        }
        #endregion

        #region SmpArchiveMainTHDDB
        /// <summary>
        /// Backing fields for current THD while loadFromDB is false. Voltage THD belongs to the
        /// base class and is handled in the constructor and toByteArray.
        /// </summary>
        private SmpArchiveMainTHDDB _avg_iTHD;
        private SmpArchiveMainTHDDB _min_iTHD;
        private SmpArchiveMainTHDDB _max_iTHD;
        [DelayedAttribute]
        [QuantityDescriptAttribute("THDI", "%(THD)", "THDI", "avg", true), SMP.ArcConfigAtr("iTHD", 0)]
        public SmpArchiveMainTHDDB avg_iTHD
        {
            get
            {
                // THD children receive only the config byte, with no scaling context, unlike
                // current and power children, which also receive mtnMtp.
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainTHDDB>("avg_iTHD") : _avg_iTHD;
                // The iTHD byte is assigned without a cast, whereas the current getters cast
                // arcConfig.iL to byte.
                if (result != null)
                    result.configByte = this.conf.arcConfig.iTHD;
                return result;
            }
            set
            {
                if (this.loadFromDB) SetDelayedPropertyValue<SmpArchiveMainTHDDB>("avg_iTHD", value); else this._avg_iTHD = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("THDI", "%(THD)", "THDI", "min", true), SMP.ArcConfigAtr("iTHD", 0x10)]
        public SmpArchiveMainTHDDB min_iTHD
        {
            get
            {
                // Min THD reads the same iTHD config byte, so a channel mask change affects avg,
                // min and max together.
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainTHDDB>("min_iTHD") : _min_iTHD;
                if (result != null)
                    result.configByte = this.conf.arcConfig.iTHD;
                return result;
            }
            set
            {
                if (this.loadFromDB) SetDelayedPropertyValue<SmpArchiveMainTHDDB>("min_iTHD", value); else this._min_iTHD = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("THDI", "%(THD)", "THDI", "max", true), SMP.ArcConfigAtr("iTHD", 0x10)]
        public SmpArchiveMainTHDDB max_iTHD
        {
            get
            {
                // Max THD follows the same pattern. A null result means the 0x10 flag or every
                // channel bit was clear when the record was parsed, or the value was never set.
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainTHDDB>("max_iTHD") : _max_iTHD;
                if (result != null)
                    result.configByte = this.conf.arcConfig.iTHD;
                return result;
            }
            set
            {
                if (this.loadFromDB) SetDelayedPropertyValue<SmpArchiveMainTHDDB>("max_iTHD", value); else this._max_iTHD = value;
            }
        }
        #endregion

        #region SmpArchiveMainPsumDB
        /// <summary>
        /// Has no setter and no DelayedAttribute: the object is rebuilt from avg_P and avg_Pminus
        /// on each access, so those getters run first and attach mtnMtp, the config byte and show
        /// to both halves.
        /// </summary>
        [QuantityDescriptAttribute("P", "W", "P", "avg", true), SMP.ArcConfigAtr("pwr", 0)]
        public SmpArchiveMainPsumDB avg_Pc
        {
            get
            {
                // Combines plus and minus halves into one signed value object; a new object is
                // built on every read.
                return new SmpArchiveMainPsumDB(this.avg_P, this.avg_Pminus);
            }
        }
        [QuantityDescriptAttribute("P", "W", "P", "min", true), SMP.ArcConfigAtr("pwr", 0x10)]
        public SmpArchiveMainPsumDB min_Pc
        {
            get
            {
                // Either half can be null when the block is absent. The pair is handed to
                // SmpArchiveMainPsumDB exactly as the getters return it.
                return new SmpArchiveMainPsumDB(this.min_P, this.min_Pminus);
            }
        }
        [QuantityDescriptAttribute("P", "W", "P", "max", true), SMP.ArcConfigAtr("pwr", 0x10)]
        public SmpArchiveMainPsumDB max_Pc
        {
            get
            {
                return new SmpArchiveMainPsumDB(this.max_P, this.max_Pminus);
            }
        }
        /// <summary>
        /// Signed fundamental-harmonic active power from avg_Pfh and avg_Pfhminus. The cos φ
        /// properties read this object's per-phase and three-phase values.
        /// </summary>
        [QuantityDescriptAttribute("Pfh", "W", "Pfh", "avg", true), SMP.ArcConfigAtr("pwrfh", 0)]
        public SmpArchiveMainPsumDB avg_Pfhc
        {
            get
            {
                return new SmpArchiveMainPsumDB(this.avg_Pfh, this.avg_Pfhminus);
            }
        }
        [QuantityDescriptAttribute("Pfh", "W", "Pfh", "min", true), SMP.ArcConfigAtr("pwrfh", 0x10)]
        public SmpArchiveMainPsumDB min_Pfhc
        {
            get
            {
                return new SmpArchiveMainPsumDB(this.min_Pfh, this.min_Pfhminus);
            }
        }
        [QuantityDescriptAttribute("Pfh", "W", "Pfh", "max", true), SMP.ArcConfigAtr("pwrfh", 0x10)]
        public SmpArchiveMainPsumDB max_Pfhc
        {
            get
            {
                return new SmpArchiveMainPsumDB(this.max_Pfh, this.max_Pfhminus);
            }
        }
        /// <summary>
        /// Signed reactive power from the var plus and minus halves. Each read allocates a new
        /// object, so repeated reads in a loop allocate each time.
        /// </summary>
        [QuantityDescriptAttribute("Q", "var", "Q", "avg", true), SMP.ArcConfigAtr("var", 0)]
        public SmpArchiveMainPsumDB avg_Qc
        {
            get
            {
                return new SmpArchiveMainPsumDB(this.avg_Q, this.avg_Qminus);
            }
        }
        [QuantityDescriptAttribute("Q", "var", "Q", "min", true), SMP.ArcConfigAtr("var", 0x10)]
        public SmpArchiveMainPsumDB min_Qc
        {
            get
            {
                return new SmpArchiveMainPsumDB(this.min_Q, this.min_Qminus);
            }
        }
        [QuantityDescriptAttribute("Q", "var", "Q", "max", true), SMP.ArcConfigAtr("var", 0x10)]
        public SmpArchiveMainPsumDB max_Qc
        {
            get
            {
                return new SmpArchiveMainPsumDB(this.max_Q, this.max_Qminus);
            }
        }
        /// <summary>
        /// Signed fundamental-harmonic reactive power. Paired with avg_Pfhc, it supplies the Q side
        /// of every cos φ value.
        /// </summary>
        [QuantityDescriptAttribute("Qfh", "var", "Qfh", "avg", true), SMP.ArcConfigAtr("varfh", 0)]
        public SmpArchiveMainPsumDB avg_Qfhc
        {
            get
            {
                return new SmpArchiveMainPsumDB(this.avg_Qfh, this.avg_Qfhminus);
            }
        }
        [QuantityDescriptAttribute("Qfh", "var", "Qfh", "min", true), SMP.ArcConfigAtr("varfh", 0x10)]
        public SmpArchiveMainPsumDB min_Qfhc
        {
            get
            {
                return new SmpArchiveMainPsumDB(this.min_Qfh, this.min_Qfhminus);
            }
        }
        [QuantityDescriptAttribute("Qfh", "var", "Qfh", "max", true), SMP.ArcConfigAtr("varfh", 0x10)]
        public SmpArchiveMainPsumDB max_Qfhc
        {
            get
            {
                return new SmpArchiveMainPsumDB(this.max_Qfh, this.max_Qfhminus);
            }
        }
        #endregion

        #region SmpArchiveMainPDB
        /// <summary>
        /// Backing fields for the 30 power-type children: ten quantities times avg, min and max.
        /// The minus fields get their values from readFromBAwithPowerMinus in the parser, not from
        /// a parse of their own.
        /// </summary>
        private SmpArchiveMainPDB _avg_P;
        private SmpArchiveMainPDB _min_P;
        private SmpArchiveMainPDB _max_P;
        private SmpArchiveMainPDB _avg_Pminus;
        private SmpArchiveMainPDB _min_Pminus;
        private SmpArchiveMainPDB _max_Pminus;
        private SmpArchiveMainPDB _avg_Pfh;
        private SmpArchiveMainPDB _min_Pfh;
        private SmpArchiveMainPDB _max_Pfh;
        private SmpArchiveMainPDB _avg_Pfhminus;
        private SmpArchiveMainPDB _min_Pfhminus;
        private SmpArchiveMainPDB _max_Pfhminus;
        private SmpArchiveMainPDB _avg_Q;
        private SmpArchiveMainPDB _min_Q;
        private SmpArchiveMainPDB _max_Q;
        private SmpArchiveMainPDB _avg_Qminus;
        private SmpArchiveMainPDB _min_Qminus;
        private SmpArchiveMainPDB _max_Qminus;
        private SmpArchiveMainPDB _avg_Qfh;
        private SmpArchiveMainPDB _min_Qfh;
        private SmpArchiveMainPDB _max_Qfh;
        private SmpArchiveMainPDB _avg_Qfhminus;
        private SmpArchiveMainPDB _min_Qfhminus;
        private SmpArchiveMainPDB _max_Qfhminus;
        private SmpArchiveMainPDB _avg_S;
        private SmpArchiveMainPDB _min_S;
        private SmpArchiveMainPDB _max_S;
        private SmpArchiveMainPDB _avg_D;
        private SmpArchiveMainPDB _min_D;
        private SmpArchiveMainPDB _max_D;
        /// <summary>
        /// Average plus halves pass 0x20 and min and max pass 0x30, which is 0x20 combined with the
        /// 0x10 max/min flag tested by the constructor.
        /// </summary>
        [DelayedAttribute]
        [QuantityDescriptAttribute("P+", "W", "P", "avg", true), SMP.ArcConfigAtr("pwr", 0x20)]
        public SmpArchiveMainPDB avg_P
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("avg_P") : _avg_P;
                if (result != null)
                {
                    // Power children receive the scaling object through mtnMtp, whereas current
                    // children use a member named mtn. Both receive the same record-level object.
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.pwr;
                    // show is set only on the plus half and follows bit 0x20, which marks that the
                    // minus half is archived.
                    result.show = (conf.arcConfig.pwr & 0x20) != 0;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("avg_P", value); else _avg_P = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("P+", "W", "P", "min", true), SMP.ArcConfigAtr("pwr", 0x30)]
        public SmpArchiveMainPDB min_P
        {
            get
            {
                // Min active power plus half. It sets show from the same 0x20 bit as the average,
                // so show is identical across avg, min and max.
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("min_P") : _min_P;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.pwr;
                    result.show = (conf.arcConfig.pwr & 0x20) != 0;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("min_P", value); else _min_P = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("P+", "W", "P", "max", true), SMP.ArcConfigAtr("pwr", 0x30)]
        public SmpArchiveMainPDB max_P
        {
            get
            {
                // Max active power plus half. In the parser it is created first, and the matching
                // max_Pminus is then obtained from it.
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("max_P") : _max_P;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.pwr;
                    result.show = (conf.arcConfig.pwr & 0x20) != 0;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("max_P", value); else _max_P = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("P-", "W", "P", "avg", true), SMP.ArcConfigAtr("pwr", 0x20)]
        public SmpArchiveMainPDB avg_Pminus
        {
            get
            {
                // The minus half gets scaling and the config byte but never has show assigned
                // here, so its flag keeps whatever value it had when it was created or loaded.
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("avg_Pminus") : _avg_Pminus;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.pwr;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("avg_Pminus", value); else _avg_Pminus = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("P-", "W", "P", "min", true), SMP.ArcConfigAtr("pwr", 0x30)]
        public SmpArchiveMainPDB min_Pminus
        {
            get
            {
                // Min minus half. It is written back together with min_P through the static
                // SmpArchiveMainPDB.toByteArray, which takes both halves.
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("min_Pminus") : _min_Pminus;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.pwr;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("min_Pminus", value); else _min_Pminus = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("P-", "W", "P", "max", true), SMP.ArcConfigAtr("pwr", 0x30)]
        public SmpArchiveMainPDB max_Pminus
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("max_Pminus") : _max_Pminus;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.pwr;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("max_Pminus", value); else _max_Pminus = value;
            }
        }
        /// <summary>
        /// Fundamental-harmonic active power uses the same plus/minus scheme as total power, keyed
        /// on the pwrfh byte and its 0x20 bit.
        /// </summary>
        [DelayedAttribute]
        [QuantityDescriptAttribute("Pfh+", "W", "Pfh", "avg", true), SMP.ArcConfigAtr("pwrfh", 0x20)]
        public SmpArchiveMainPDB avg_Pfh
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("avg_Pfh") : _avg_Pfh;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.pwrfh;
                    result.show = (conf.arcConfig.pwrfh & 0x20) != 0;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("avg_Pfh", value); else _avg_Pfh = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("Pfh+", "W", "Pfh", "min", true), SMP.ArcConfigAtr("pwrfh", 0x30)]
        public SmpArchiveMainPDB min_Pfh
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("min_Pfh") : _min_Pfh;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.pwrfh;
                    result.show = (conf.arcConfig.pwrfh & 0x20) != 0;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("min_Pfh", value); else _min_Pfh = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("Pfh+", "W", "Pfh", "max", true), SMP.ArcConfigAtr("pwrfh", 0x30)]
        public SmpArchiveMainPDB max_Pfh
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("max_Pfh") : _max_Pfh;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.pwrfh;
                    result.show = (conf.arcConfig.pwrfh & 0x20) != 0;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("max_Pfh", value); else _max_Pfh = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("Pfh-", "W", "Pfh", "avg", true), SMP.ArcConfigAtr("pwrfh", 0x20)]
        public SmpArchiveMainPDB avg_Pfhminus
        {
            get
            {
                // Fundamental-harmonic minus half, decorated without show like the other minus
                // halves.
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("avg_Pfhminus") : _avg_Pfhminus;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.pwrfh;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("avg_Pfhminus", value); else _avg_Pfhminus = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("Pfh-", "W", "Pfh", "min", true), SMP.ArcConfigAtr("pwrfh", 0x30)]
        public SmpArchiveMainPDB min_Pfhminus
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("min_Pfhminus") : _min_Pfhminus;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.pwrfh;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("min_Pfhminus", value); else _min_Pfhminus = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("Pfh-", "W", "Pfh", "max", true), SMP.ArcConfigAtr("pwrfh", 0x30)]
        public SmpArchiveMainPDB max_Pfhminus
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("max_Pfhminus") : _max_Pfhminus;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.pwrfh;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("max_Pfhminus", value); else _max_Pfhminus = value;
            }
        }
        /// <summary>
        /// Reactive power plus half uses the config byte named var, and show follows var bit 0x20.
        /// </summary>
        [DelayedAttribute]
        [QuantityDescriptAttribute("Q+", "var", "Q", "avg", true), SMP.ArcConfigAtr("var", 0x20)]
        public SmpArchiveMainPDB avg_Q
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("avg_Q") : _avg_Q;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.var;
                    result.show = (conf.arcConfig.var & 0x20) != 0;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("avg_Q", value); else _avg_Q = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("Q+", "var", "Q", "min", true), SMP.ArcConfigAtr("var", 0x30)]
        public SmpArchiveMainPDB min_Q
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("min_Q") : _min_Q;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.var;
                    result.show = (conf.arcConfig.var & 0x20) != 0;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("min_Q", value); else _min_Q = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("Q+", "var", "Q", "max", true), SMP.ArcConfigAtr("var", 0x30)]
        public SmpArchiveMainPDB max_Q
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("max_Q") : _max_Q;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.var;
                    result.show = (conf.arcConfig.var & 0x20) != 0;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("max_Q", value); else _max_Q = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("Q-", "var", "Q", "avg", true), SMP.ArcConfigAtr("var", 0x20)]
        public SmpArchiveMainPDB avg_Qminus
        {
            get
            {
                // Reactive minus half. It is read from the same bytes as avg_Q when the record is
                // parsed.
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("avg_Qminus") : _avg_Qminus;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.var;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("avg_Qminus", value); else _avg_Qminus = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("Q-", "var", "Q", "min", true), SMP.ArcConfigAtr("var", 0x30)]
        public SmpArchiveMainPDB min_Qminus
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("min_Qminus") : _min_Qminus;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.var;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("min_Qminus", value); else _min_Qminus = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("Q-", "var", "Q", "max", true), SMP.ArcConfigAtr("var", 0x30)]
        public SmpArchiveMainPDB max_Qminus
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("max_Qminus") : _max_Qminus;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.var;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("max_Qminus", value); else _max_Qminus = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("Qfh+", "var", "Qfh", "avg", true), SMP.ArcConfigAtr("varfh", 0x20)]
        public SmpArchiveMainPDB avg_Qfh
        {
            get
            {
                // Fundamental-harmonic reactive power plus half, keyed on varfh.
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("avg_Qfh") : _avg_Qfh;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.varfh;
                    result.show = (conf.arcConfig.varfh & 0x20) != 0;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("avg_Qfh", value); else _avg_Qfh = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("Qfh+", "var", "Qfh", "min", true), SMP.ArcConfigAtr("varfh", 0x30)]
        public SmpArchiveMainPDB min_Qfh
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("min_Qfh") : _min_Qfh;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.varfh;
                    result.show = (conf.arcConfig.varfh & 0x20) != 0;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("min_Qfh", value); else _min_Qfh = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("Qfh+", "var", "Qfh", "max", true), SMP.ArcConfigAtr("varfh", 0x30)]
        public SmpArchiveMainPDB max_Qfh
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("max_Qfh") : _max_Qfh;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.varfh;
                    result.show = (conf.arcConfig.varfh & 0x20) != 0;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("max_Qfh", value); else _max_Qfh = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("Qfh-", "var", "Qfh", "avg", true), SMP.ArcConfigAtr("varfh", 0x20)]
        public SmpArchiveMainPDB avg_Qfhminus
        {
            get
            {
                // Minus half of fundamental-harmonic reactive power, returned without a show
                // assignment.
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("avg_Qfhminus") : _avg_Qfhminus;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.varfh;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("avg_Qfhminus", value); else _avg_Qfhminus = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("Qfh-", "var", "Qfh", "min", true), SMP.ArcConfigAtr("varfh", 0x30)]
        public SmpArchiveMainPDB min_Qfhminus
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("min_Qfhminus") : _min_Qfhminus;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.varfh;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("min_Qfhminus", value); else _min_Qfhminus = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("Qfh-", "var", "Qfh", "max", true), SMP.ArcConfigAtr("varfh", 0x30)]
        public SmpArchiveMainPDB max_Qfhminus
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("max_Qfhminus") : _max_Qfhminus;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.varfh;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("max_Qfhminus", value); else _max_Qfhminus = value;
            }
        }
        /// <summary>
        /// Apparent power has no minus half and no show flag. Its config byte is VA, and
        /// FromActData computes it per channel from voltage and current.
        /// </summary>
        [DelayedAttribute]
        [QuantityDescriptAttribute("S", "VA", "S", "avg", true), SMP.ArcConfigAtr("VA", 0)]
        public SmpArchiveMainPDB avg_S
        {
            get
            {
                // Without a minus half, S is read and written as a single block by the parsing
                // constructor and by the instance toByteArray.
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("avg_S") : _avg_S;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.VA;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("avg_S", value); else _avg_S = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("S", "VA", "S", "min", true), SMP.ArcConfigAtr("VA", 0x10)]
        public SmpArchiveMainPDB min_S
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("min_S") : _min_S;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.VA;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("min_S", value); else _min_S = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("S", "VA", "S", "max", true), SMP.ArcConfigAtr("VA", 0x10)]
        public SmpArchiveMainPDB max_S
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("max_S") : _max_S;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.VA;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("max_S", value); else _max_S = value;
            }
        }
        /// <summary>
        /// Distortion power is keyed on config byte D. FromActData derives it from S, P and Q, and
        /// the parser reads it as a plain block.
        /// </summary>
        [DelayedAttribute]
        [QuantityDescriptAttribute("D", "VA", "D", "avg", true), SMP.ArcConfigAtr("D", 0)]
        public SmpArchiveMainPDB avg_D
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("avg_D") : _avg_D;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.D;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("avg_D", value); else _avg_D = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("D", "VA", "D", "min", true), SMP.ArcConfigAtr("D", 0x10)]
        public SmpArchiveMainPDB min_D
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("min_D") : _min_D;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.D;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("min_D", value); else _min_D = value;
            }
        }
        [DelayedAttribute]
        [QuantityDescriptAttribute("D", "VA", "D", "max", true), SMP.ArcConfigAtr("D", 0x10)]
        public SmpArchiveMainPDB max_D
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainPDB>("max_D") : _max_D;
                if (result != null)
                {
                    result.mtnMtp = mtnMtp;
                    result.configByte = conf.arcConfig.D;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainPDB>("max_D", value); else _max_D = value;
            }
        }
        #endregion


        #region SmpArchiveMainIDB_Ifh
        /// <summary>
        /// Fundamental-harmonic current magnitudes. The parser always reads them with all four
        /// channels, and the symmetrical-component properties take i1C to i3C from here.
        /// </summary>
        private SmpArchiveMainIDB _Ifh;
        [DelayedAttribute]
        [QuantityDescriptAttribute("{}fh", "A", "Fund. Harmonic", "I", true), SMP.ArcConfigAtr("unbalance", 0)]
        public SmpArchiveMainIDB Ifh
        {
            get
            {
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainIDB>("Ifh") : _Ifh;
                if (result != null)
                {
                    result.mtn = this.mtnMtp; 
                    // The config byte comes from the unbalance setting, not from iL, because this
                    // block belongs to the unbalance group.
                    result.configByte = conf.arcConfig.unbalance;
                }
                return result;
            }
            set
            {
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainIDB>("Ifh", value);
                else _Ifh = value;
            }
        }
        #endregion

        #region SmpArchiveMainFiDB
        /// <summary>
        /// Fundamental-harmonic current angles, paired with Ifh in every symmetrical-component
        /// calculation.
        /// </summary>
        private SmpArchiveMainFiDB _fiIfh;
        [DelayedAttribute]
        [QuantityDescriptAttribute("{}fh", "°", "Fund. Harmonic", "φI", true), SMP.ArcConfigAtr("unbalance", 1)]
        public SmpArchiveMainFiDB fiIfh
        {
            get
            {
                // The angle child is given no config byte, only the device variant flag.
                var result = loadFromDB ? GetDelayedPropertyValue<SmpArchiveMainFiDB>("fiIfh") : _fiIfh;
                // The angle object needs the device variant, which may affect how angles are
                // interpreted.
                if (result != null)
                    result.isSimonPlus = this.mtnMtp.isSimonPlus;
                return result;
            }
            set
            {
                // Like the other setters, it writes only to the store that loadFromDB selects at
                // that moment.
                if (loadFromDB) SetDelayedPropertyValue<SmpArchiveMainFiDB>("fiIfh", value);
                else _fiIfh = value;
            }
        }
        #endregion

        #region CosVal
        /// <summary>
        /// The second ArcConfigAtr argument's low nibble (1, 2, 4, 8) equals the third argument for
        /// each cos value. No cos value is stored: it is rebuilt from P and Q on every read.
        /// </summary>
        [QuantityDescriptAttribute("cos φ1", "(COS)", "cos φ"), SMP.ArcConfigAtr("pwrfh", 0x81, 1)]
        [NonPersistentAttribute]
        public QUADETOR.Structures.CosVal cos1C
        {
            get
            {
                // cos φ uses fundamental-harmonic P and Q averages, per phase.
                return new QUADETOR.Structures.CosVal(this.avg_Pfhc.p1C, this.avg_Qfhc.p1C);
            }
        }
        [QuantityDescriptAttribute("cos φ2", "(COS)", "cos φ"), SMP.ArcConfigAtr("pwrfh", 0x82, 2)]
        [NonPersistentAttribute]
        public QUADETOR.Structures.CosVal cos2C
        {
            get
            {
                // Phase 2 cos φ pairs p2C of the fundamental active and reactive totals.
                return new QUADETOR.Structures.CosVal(this.avg_Pfhc.p2C, this.avg_Qfhc.p2C);
            }
        }
        [QuantityDescriptAttribute("cos φ3", "(COS)", "cos φ"), SMP.ArcConfigAtr("pwrfh", 0x84, 4)]
        [NonPersistentAttribute]
        public QUADETOR.Structures.CosVal cos3C
        {
            get
            {
                return new QUADETOR.Structures.CosVal(this.avg_Pfhc.p3C, this.avg_Qfhc.p3C);
            }
        }
        [QuantityDescriptAttribute("cos φN", "(COS)", "cos φ"), SMP.ArcConfigAtr("pwrfh", 0x88, 8)]
        [NonPersistentAttribute]
        public QUADETOR.Structures.CosVal cos4C
        {
            get
            {
                // cos4C reads the fourth slot p4C, which its descriptor labels N.
                return new QUADETOR.Structures.CosVal(this.avg_Pfhc.p4C, this.avg_Qfhc.p4C);
            }
        }
        /// <summary>
        /// Uses the three-phase totals p3PC. Its mask 0b111 covers the three phase bits and not the
        /// fourth.
        /// </summary>
        [QuantityDescriptAttribute("3cos φ", "(COS)", "cos φ"), SMP.ArcConfigAtr("pwrfh", 0b111)]
        [NonPersistentAttribute]
        public QUADETOR.Structures.CosVal cos3PC
        {
            get
            {
                return new QUADETOR.Structures.CosVal(this.avg_Pfhc.p3PC, this.avg_Qfhc.p3PC);
            }
        }
        #endregion

        #region PF
        /// <summary>
        /// NonPersistentAttribute keeps XPO from mapping PF to a column. The value comes from
        /// SmpArchiveMainPFDB, given the signed total avg_Pc and the apparent power avg_S.
        /// </summary>
        [QuantityDescriptAttribute("PF", "", "PF", (string)null, true), SMP.ArcConfigAtr("pwr", 0)]
        [NonPersistentAttribute]
        public SmpArchiveMainPFDB PF
        {
            get
            {
                // PF is built from total active power and apparent power, each taken as its
                // average.
                return new SmpArchiveMainPFDB(this.avg_Pc, this.avg_S);
            }
        }
        #endregion

        #region TIDi
        /// <summary>
        /// Computed on each read by CalcTIDi from the stored harmonic data. The interharm masks
        /// 0b01 to 0b1000 pair with indices 0 to 3.
        /// </summary>
        [QuantityDescriptAttribute("TIDI1", "%(THD)", "TIDI"), SMP.ArcConfigAtr("interharm", 0b01)]
        public float iTID1
        {
            get
            {
                // The argument is the zero-based channel index, 3 meaning neutral.
                return this.CalcTIDi(0);
            }
        }
        [QuantityDescriptAttribute("TIDI2", "%(THD)", "TIDI"), SMP.ArcConfigAtr("interharm", 0b10)]
        public float iTID2
        {
            get
            {
                // Channel index 1 pairs with interharm bit 0b10.
                return this.CalcTIDi(1);
            }
        }
        [QuantityDescriptAttribute("TIDI3", "%(THD)", "TIDI"), SMP.ArcConfigAtr("interharm", 0b100)]
        public float iTID3
        {
            get
            {
                return this.CalcTIDi(2);
            }
        }
        [QuantityDescriptAttribute("TIDIN", "%(THD)", "TIDI"), SMP.ArcConfigAtr("interharm", 0b1000)]
        public float iTIDN
        {
            get
            {
                // Index 3 pairs with interharm bit 0b1000.
                return this.CalcTIDi(3);
            }
        }
        #endregion

        #region unb 1
        /// <summary>
        /// All six symmetrical-component properties carry unbalance bit 1, the same bit the parser
        /// tests before it reads Ifh and fiIfh.
        /// </summary>
        [SMP.ArcConfigAtr("unbalance", 1)]
        [QuantityDescriptAttribute("I+", "A", "Symmetrical Components", "Positive")]
        [NonPersistentAttribute]
        public float UNBIP
        {
            get
            {
                // Returns NaN when either current magnitudes or current angles are absent.
                if (this.Ifh == null || this.fiIfh == null) return float.NaN;

                // Positive-sequence current is (I1 + a·I2 + a²·I3)/3, with angles stored in units
                // of 1/4096 radian. The 4π/3 and 2π/3 offsets are the rotations by a² and a
                // applied to phases 2 and 3.
                double re = (double)this.Ifh.i1C * Math.Cos(this.fiIfh.fi1 / 4096f) + (double)this.Ifh.i2C * Math.Cos(this.fiIfh.fi2 / 4096f + (4 * Math.PI / 3)) + (double)this.Ifh.i3C * Math.Cos(this.fiIfh.fi3 / 4096f + (2 * Math.PI / 3));
                // The imaginary part repeats the angle terms of re with Sin. Together re and im
                // are the components of the rotated phasor sum.
                double im = (double)this.Ifh.i1C * Math.Sin(this.fiIfh.fi1 / 4096f) + (double)this.Ifh.i2C * Math.Sin(this.fiIfh.fi2 / 4096f + (4 * Math.PI / 3)) + (double)this.Ifh.i3C * Math.Sin(this.fiIfh.fi3 / 4096f + (2 * Math.PI / 3));
                // Example with 10 A on each phase and angle terms fi/4096 of 0, 2π/3 and 4π/3: the
                // rotations move every term to angle 0 mod 2π, so re is 30, im is 0, and the
                // result is 30/3 = 10.
                return (float)Math.Sqrt(re * re + im * im) / 3;

            }
        }
        [SMP.ArcConfigAtr("unbalance", 1)]
        [QuantityDescriptAttribute("φI+", "°", "Symmetrical Components", "Positive")]
        [NonPersistentAttribute]
        public float fiUNBIP
        {
            get
            {
                // The same null guard as UNBIP, so magnitude and angle go NaN together.
                if (this.Ifh == null || this.fiIfh == null) return float.NaN;

                // Repeats the re and im expressions of UNBIP instead of sharing them, so a change
                // to the formula must be made in both properties.
                double re = (double)this.Ifh.i1C * Math.Cos(this.fiIfh.fi1 / 4096f) + (double)this.Ifh.i2C * Math.Cos(this.fiIfh.fi2 / 4096f + (4 * Math.PI / 3)) + (double)this.Ifh.i3C * Math.Cos(this.fiIfh.fi3 / 4096f + (2 * Math.PI / 3));
                double im = (double)this.Ifh.i1C * Math.Sin(this.fiIfh.fi1 / 4096f) + (double)this.Ifh.i2C * Math.Sin(this.fiIfh.fi2 / 4096f + (4 * Math.PI / 3)) + (double)this.Ifh.i3C * Math.Sin(this.fiIfh.fi3 / 4096f + (2 * Math.PI / 3));
                // Angle of the positive-sequence phasor, converted to degrees in the range −180 to
                // 180.
                return (float)Math.Atan2(im, re) * 180 / (float)Math.PI;
            }
        }
        #endregion


        #region unb 2
        [SMP.ArcConfigAtr("unbalance", 1)]
        [QuantityDescriptAttribute("I-", "A", "Symmetrical Components", "Negative")]
        [NonPersistentAttribute]
        public float UNBIN
        {
            get
            {
                // If either input block is missing, NaN is returned, as for the positive sequence.
                if (this.Ifh == null || this.fiIfh == null) return float.NaN;

                // Negative sequence swaps the rotations, giving phase 2 a 2π/3 offset and phase 3
                // a 4π/3 offset.
                double re = (double)this.Ifh.i1C * Math.Cos(this.fiIfh.fi1 / 4096f) + (double)this.Ifh.i2C * Math.Cos(this.fiIfh.fi2 / 4096f + (2 * Math.PI / 3)) + (double)this.Ifh.i3C * Math.Cos(this.fiIfh.fi3 / 4096f + (4 * Math.PI / 3));
                double im = (double)this.Ifh.i1C * Math.Sin(this.fiIfh.fi1 / 4096f) + (double)this.Ifh.i2C * Math.Sin(this.fiIfh.fi2 / 4096f + (2 * Math.PI / 3)) + (double)this.Ifh.i3C * Math.Sin(this.fiIfh.fi3 / 4096f + (4 * Math.PI / 3));
                // Using the UNBIP example, the terms land at 0, 4π/3 and 2π/3, which cancel, so a
                // balanced positive-sequence set gives 0.
                return (float)Math.Sqrt(re * re + im * im) / 3;

            }
        }
        [SMP.ArcConfigAtr("unbalance", 1)]
        [QuantityDescriptAttribute("φI-", "°", "Symmetrical Components", "Negative")]
        [NonPersistentAttribute]
        public float fiUNBIN
        {
            get
            {
                if (this.Ifh == null || this.fiIfh == null) return float.NaN;

                double re = (double)this.Ifh.i1C * Math.Cos(this.fiIfh.fi1 / 4096f) + (double)this.Ifh.i2C * Math.Cos(this.fiIfh.fi2 / 4096f + (2 * Math.PI / 3)) + (double)this.Ifh.i3C * Math.Cos(this.fiIfh.fi3 / 4096f + (4 * Math.PI / 3));
                double im = (double)this.Ifh.i1C * Math.Sin(this.fiIfh.fi1 / 4096f) + (double)this.Ifh.i2C * Math.Sin(this.fiIfh.fi2 / 4096f + (2 * Math.PI / 3)) + (double)this.Ifh.i3C * Math.Sin(this.fiIfh.fi3 / 4096f + (4 * Math.PI / 3));
                // Degrees come from Atan2, so when the negative sequence cancels to zero, the
                // angle is reported as 0.
                return (float)Math.Atan2(im, re) * 180 / (float)Math.PI;
            }
        }
        #endregion


        #region unb 0
        [SMP.ArcConfigAtr("unbalance", 1)]
        [QuantityDescriptAttribute("I0", "A", "Symmetrical Components", "Zero")]
         [NonPersistentAttribute]
        public float UNBI0
        {
            get
            {
                if (this.Ifh == null || this.fiIfh == null) return float.NaN;

                // Zero sequence is the plain phasor sum of the three phases divided by 3. Balanced
                // equal currents give 0.
                double re = (double)this.Ifh.i1C * Math.Cos(this.fiIfh.fi1 / 4096f) + (double)this.Ifh.i2C * Math.Cos(this.fiIfh.fi2 / 4096f) + (double)this.Ifh.i3C * Math.Cos(this.fiIfh.fi3 / 4096f);
                double im = (double)this.Ifh.i1C * Math.Sin(this.fiIfh.fi1 / 4096f) + (double)this.Ifh.i2C * Math.Sin(this.fiIfh.fi2 / 4096f) + (double)this.Ifh.i3C * Math.Sin(this.fiIfh.fi3 / 4096f);
                // Example: 10 A on all three phases, all at angle 0, gives re 30, im 0 and a
                // zero-sequence magnitude of 10.
                return (float)Math.Sqrt(re * re + im * im) / 3;
            }
        }
        [SMP.ArcConfigAtr("unbalance", 1)]
        [QuantityDescriptAttribute("φI0", "°", "Symmetrical Components", "Zero")]
        [NonPersistentAttribute]
        public float fiUNBI0
        {
            get
            {
                if (this.Ifh == null || this.fiIfh == null) return float.NaN;

                double re = (double)this.Ifh.i1C * Math.Cos(this.fiIfh.fi1 / 4096f) + (double)this.Ifh.i2C * Math.Cos(this.fiIfh.fi2 / 4096f) + (double)this.Ifh.i3C * Math.Cos(this.fiIfh.fi3 / 4096f);
                double im = (double)this.Ifh.i1C * Math.Sin(this.fiIfh.fi1 / 4096f) + (double)this.Ifh.i2C * Math.Sin(this.fiIfh.fi2 / 4096f) + (double)this.Ifh.i3C * Math.Sin(this.fiIfh.fi3 / 4096f);
                // Math.Atan2 returns 0 when both re and im are 0, so a fully cancelled sum reports
                // 0 degrees and not NaN.
                return (float)Math.Atan2(im, re) * 180 / (float)Math.PI;
            }
        }
        #endregion


        #region unb calc
        [SMP.ArcConfigAtr("unbalance", 1)]
        [QuantityDescriptAttribute("unbI", "%(UNB)", "Symmetrical Components", "")]
        [NonPersistentAttribute]
        public float UNBic
        {
            // CalculateUnb takes the three current angles, the three magnitudes, a flag choosing
            // magnitude or angle, and the phase 1 voltage angle, in that order.
            get
            {
                // Also needs voltage angles, because the unbalance is referenced to the phase 1
                // voltage angle.
                if (this.Ifh == null || this.fiIfh == null || this.fiUfh == null) return float.NaN;
                else return CalculateUnb(this.fiIfh.fi1, this.fiIfh.fi2, this.fiIfh.fi3, this.Ifh.i1C, this.Ifh.i2C, this.Ifh.i3C, false, this.fiUfh.fi1);
            }
        }
        [SMP.ArcConfigAtr("unbalance", 1)]
        [QuantityDescriptAttribute("φnsI", "°", "Symmetrical Components", "")]
        [NonPersistentAttribute]
        public float FiUNBic
        {
            // Needs the same three inputs as UNBic. If any is null, NaN is returned before
            // CalculateUnb is called.
            get
            {
                // The same calculation as UNBic, with true passed to return the angle instead of
                // the magnitude.
                if (this.Ifh == null || this.fiIfh == null || this.fiUfh == null) return float.NaN;
                else return CalculateUnb(this.fiIfh.fi1, this.fiIfh.fi2, this.fiIfh.fi3, this.Ifh.i1C, this.Ifh.i2C, this.Ifh.i3C, true, this.fiUfh.fi1);
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Builds a record by parsing device archive bytes; delegates with loadFromDB true so every
        /// quantity lives in XPO delayed storage.
        /// </summary>
        public SmpArchiveMainDB(ByteArray data, SmpConfigsDB configs, Session session, SmpMeasNameDB measName)
            : this(data, configs, session, measName, new ClassInfos(session, typeof(SmpArchiveMainDB)), true)
        { }
        /// <summary>
        /// Parses the archive in strict device order: each block is read from data only when its
        /// config bits say it is present, so the order of these steps must match the byte layout
        /// and toByteArray exactly.
        /// </summary>
        public SmpArchiveMainDB(ByteArray data, SmpConfigsDB configs, Session session, SmpMeasNameDB measName, ClassInfos cInfo, bool loadFromDB)
            : base(session, measName, cInfo.Main)
        {
            // Must come before any property assignment below, because every setter uses loadFromDB
            // to choose between delayed storage and the private field.
            this.loadFromDB = loadFromDB;
            // conf is needed early too: the getters read conf.arcConfig, and the current blocks
            // are built from this.conf.arcConfig.iL.
            this.conf = configs;
            // The low nibble of each config byte selects which channels are stored; bit 0x10 adds
            // a max and a min block after the average.
            SmpArcConfigDB currentConfig = configs.arcConfig;

            // Common header properties come first in the stream, before any measurement block.
            this.ReadProperties(ref data);
            // mtnMtp must exist before any getter below runs, since the getters copy it into the
            // returned child objects.
            this.mtnMtp = new MTNMTP(configs, measName);

            // The phase voltage average is parsed only when at least one of the four channel bits
            // is set. Example: uLN 0x13 reads avg, max and min for channels 0x01 and 0x02.
            if ((currentConfig.uLN & 0x0f) == 0) avg_uLN = null;
            else avg_uLN = new SmpArchiveMainUDB(ref data, session, currentConfig.uLN, cInfo.U);

            // Max/min are read only when both the 0x10 flag and at least one channel bit are set;
            // otherwise no bytes are consumed for them.
            if ((currentConfig.uLN & 0x10) == 0 | (currentConfig.uLN & 0x0f) == 0)
            {
                // Explicit nulls go through the setters, so in delayed mode the stored value is
                // cleared too, not just left unset.
                max_uLN = null;
                min_uLN = null;
            }
            else
            {
                // Unlike line-to-line voltage, max and min phase voltage receive the full uLN
                // byte, including the 0x10 flag.
                max_uLN = new SmpArchiveMainUDB(ref data, session, currentConfig.uLN, cInfo.U);
                min_uLN = new SmpArchiveMainUDB(ref data, session, currentConfig.uLN, cInfo.U);
            }

            // Line-to-line voltage uses only three channel bits (0x07), unlike the four used for
            // phase voltage.
            if ((currentConfig.uLL & 0x07) == 0) avg_uLL = null;
            else avg_uLL = new SmpArchiveMainUDB(ref data, session, currentConfig.uLL, cInfo.U);

            // Example: uLL 0x17 reads avg, max and min with channel mask 0x07, while uLL 0x10
            // alone reads no line-to-line bytes.
            if ((currentConfig.uLL & 0x10) == 0 | (currentConfig.uLL & 0x07) == 0)
            {
                max_uLL = null;
                min_uLL = null;
            }
            else
            {
                // Only the channel bits are passed to max/min, so the 0x10 flag does not leak into
                // the child's channel mask.
                max_uLL = new SmpArchiveMainUDB(ref data, session, (byte)(currentConfig.uLL & 0x07), cInfo.U);
                min_uLL = new SmpArchiveMainUDB(ref data, session, (byte)(currentConfig.uLL & 0x07), cInfo.U);
            }

            // The current byte is taken from this.conf.arcConfig rather than currentConfig, and
            // both read configs.arcConfig.
            if ((currentConfig.iL & 0x0f) == 0) avg_iL = null;
            else avg_iL = new SmpArchiveMainIDB(ref data, session, (byte)this.conf.arcConfig.iL, cInfo.I);
            if ((currentConfig.iL & 0x10) == 0 | (currentConfig.iL & 0x0f) == 0)
            {
                max_iL = null;
                min_iL = null;
            }
            else
            {
                // Max is read before min; the stream stores them in that order.
                max_iL = new SmpArchiveMainIDB(ref data, session, (byte)this.conf.arcConfig.iL, cInfo.I);
                min_iL = new SmpArchiveMainIDB(ref data, session, (byte)this.conf.arcConfig.iL, cInfo.I);
            }

            // Voltage THD comes before current THD in the stream, and both come before any power
            // block.
            if ((currentConfig.uTHD & 0x0f) == 0) avg_uTHD = null;
            else avg_uTHD = new SmpArchiveMainTHDDB(ref data, session, currentConfig.uTHD, cInfo.THD);
            if ((currentConfig.uTHD & 0x10) == 0 | (currentConfig.uTHD & 0x0f) == 0)
            {
                max_uTHD = null;
                min_uTHD = null;
            }
            else
            {
                // Max and min voltage THD receive the full uTHD byte, like the phase voltage
                // blocks.
                max_uTHD = new SmpArchiveMainTHDDB(ref data, session, currentConfig.uTHD, cInfo.THD);
                min_uTHD = new SmpArchiveMainTHDDB(ref data, session, currentConfig.uTHD, cInfo.THD);
            }

            if ((currentConfig.iTHD & 0x0f) == 0) avg_iTHD = null;
            else avg_iTHD = new SmpArchiveMainTHDDB(ref data, session, currentConfig.iTHD, cInfo.THD);
            if ((currentConfig.iTHD & 0x10) == 0 | (currentConfig.iTHD & 0x0f) == 0)
            {
                max_iTHD = null;
                min_iTHD = null;
            }
            else
            {
                max_iTHD = new SmpArchiveMainTHDDB(ref data, session, currentConfig.iTHD, cInfo.THD);
                min_iTHD = new SmpArchiveMainTHDDB(ref data, session, currentConfig.iTHD, cInfo.THD);
            }

            // Power quantities are parsed in the fixed order P, Pfh, Q, Qfh, and each is parsed as
            // avg, then max, then min.
            if ((currentConfig.pwr & 0x0f) == 0) avg_P = null;
            else
            {
                // Power blocks hold plus and minus halves; readFromBAwithPowerMinus fills this
                // object and returns the matching minus object from the same bytes.
                avg_P = new SmpArchiveMainPDB(currentConfig.pwr, session, cInfo.P);
                // this.avg_P goes through the getter, so it returns the object just stored by the
                // setter, from whichever store loadFromDB selects, with mtnMtp, configByte and
                // show already applied.
                avg_Pminus = this.avg_P.readFromBAwithPowerMinus(ref data);
            }
            // When max and min are absent, all four power objects are cleared, plus and minus
            // halves alike.
            if ((currentConfig.pwr & 0x10) == 0 | (currentConfig.pwr & 0x0f) == 0)
            {
                max_P = null;
                min_P = null;
                max_Pminus = null;
                min_Pminus = null;
            }
            else
            {
                max_P = new SmpArchiveMainPDB(currentConfig.pwr, session, cInfo.P);
                // The max pair is read completely before min_P is created, so the max bytes come
                // before the min bytes in the stream.
                max_Pminus = this.max_P.readFromBAwithPowerMinus(ref data);

                min_P = new SmpArchiveMainPDB(currentConfig.pwr, session, cInfo.P);
                min_Pminus = this.min_P.readFromBAwithPowerMinus(ref data);
            }
            if ((currentConfig.pwrfh & 0x0f) == 0) avg_Pfh = null;
            else
            {
                // Fundamental-harmonic power uses the same cInfo.P class info as total power.
                avg_Pfh = new SmpArchiveMainPDB(currentConfig.pwrfh, session, cInfo.P);
                avg_Pfhminus = this.avg_Pfh.readFromBAwithPowerMinus(ref data);
            }
            if ((currentConfig.pwrfh & 0x10) == 0 | (currentConfig.pwrfh & 0x0f) == 0)
            {
                max_Pfh = null;
                min_Pfh = null;
                max_Pfhminus = null;
                min_Pfhminus = null;
            }
            else
            {
                max_Pfh = new SmpArchiveMainPDB(currentConfig.pwrfh, session, cInfo.P);
                max_Pfhminus = this.max_Pfh.readFromBAwithPowerMinus(ref data);

                min_Pfh = new SmpArchiveMainPDB(currentConfig.pwrfh, session, cInfo.P);
                min_Pfhminus = this.min_Pfh.readFromBAwithPowerMinus(ref data);
            }
            if ((currentConfig.var & 0x0f) == 0) avg_Q = null;
            else
            {
                // Reactive power blocks reuse the power class and the plus/minus reader, keyed on
                // the var byte.
                avg_Q = new SmpArchiveMainPDB(currentConfig.var, session, cInfo.P);
                avg_Qminus = this.avg_Q.readFromBAwithPowerMinus(ref data);
            }

            if ((currentConfig.var & 0x10) == 0 | (currentConfig.var & 0x0f) == 0)
            {
                max_Q = null;
                min_Q = null;
                max_Qminus = null;
                min_Qminus = null;
            }
            else
            {
                max_Q = new SmpArchiveMainPDB(currentConfig.var, session, cInfo.P);
                max_Qminus = this.max_Q.readFromBAwithPowerMinus(ref data);

                min_Q = new SmpArchiveMainPDB(currentConfig.var, session, cInfo.P);
                min_Qminus = this.min_Q.readFromBAwithPowerMinus(ref data);
            }
            if ((currentConfig.varfh & 0x0f) == 0) avg_Qfh = null;
            else
            {
                // Fundamental-harmonic reactive power is the last plus/minus group before apparent
                // power.
                avg_Qfh = new SmpArchiveMainPDB(currentConfig.varfh, session, cInfo.P);
                avg_Qfhminus = this.avg_Qfh.readFromBAwithPowerMinus(ref data);
            }

            if ((currentConfig.varfh & 0x10) == 0 | (currentConfig.varfh & 0x0f) == 0)
            {
                max_Qfh = null;
                min_Qfh = null;
                max_Qfhminus = null;
                min_Qfhminus = null;
            }
            else
            {
                max_Qfh = new SmpArchiveMainPDB(currentConfig.varfh, session, cInfo.P);
                max_Qfhminus = this.max_Qfh.readFromBAwithPowerMinus(ref data);
                min_Qfh = new SmpArchiveMainPDB(currentConfig.varfh, session, cInfo.P);
                min_Qfhminus = this.min_Qfh.readFromBAwithPowerMinus(ref data);
            }
            // S and D have no minus half, so they use the SmpArchiveMainPDB constructor that
            // parses directly from data.
            if ((currentConfig.VA & 0x0f) == 0) avg_S = null;
            else avg_S = new SmpArchiveMainPDB(ref data, currentConfig.VA, session, cInfo.P);
            if ((currentConfig.VA & 0x10) == 0 | (currentConfig.VA & 0x0f) == 0)
            {
                max_S = null;
                min_S = null;
            }
            else
            {
                // Max and min apparent power receive the full VA byte, including 0x10.
                max_S = new SmpArchiveMainPDB(ref data, currentConfig.VA, session, cInfo.P);
                min_S = new SmpArchiveMainPDB(ref data, currentConfig.VA, session, cInfo.P);
            }
            if ((currentConfig.D & 0x0f) == 0) avg_D = null;
            else avg_D = new SmpArchiveMainPDB(ref data, currentConfig.D, session, cInfo.P);
            if ((currentConfig.D & 0x10) == 0 | (currentConfig.D & 0x0f) == 0)
            {
                max_D = null;
                min_D = null;
            }
            else
            {
                // Distortion max and min are the last power-type blocks before frequency.
                max_D = new SmpArchiveMainPDB(ref data, currentConfig.D, session, cInfo.P);
                min_D = new SmpArchiveMainPDB(ref data, currentConfig.D, session, cInfo.P);
            }


            // The frequency block takes data by value rather than by ref, so whatever it reads
            // does not advance the cursor used for the harmonics that follow.
            if ((currentConfig.FreqAnal & 0x0f) == 0) fdb = null;
            else fdb = new SmpArchiveMainfDB(data, currentConfig, session, this, cInfo.f);

            // Harmonics are kept as raw bytes of the configured length and decoded elsewhere.
            HarmBA = data.read_Bytes(currentConfig.getHarmLength());

            // Flicker presence is tested with mask 0x77, which covers two groups of three bits.
            if ((currentConfig.flicker & 0x77) == 0) flikr = null;
            else flikr = new SmpArchiveMainFlickerDB(ref data, session, this, cInfo.Flicker);


            /*unbalance Config Category 3 */
            if ((this.conf.arcConfig.unbalance & 0x01) == 0)
            {
                // Clearing all four values makes every symmetrical-component property and UNBic
                // return NaN for this record.
                this.Ufh = null;
                this.Ifh = null;
                this.fiUfh = null;
                this.fiIfh = null;
            }
            else
            {
                // Unbalance data is four fixed blocks with all four channels (0x0f): voltage,
                // current, then voltage angles and current angles.
                this.Ufh = new SmpArchiveMainUDB(ref data, session, 0x0f, cInfo.U);
                // The current magnitude block is always parsed with mask 0x0f, whatever the iL
                // setting is.
                this.Ifh = new SmpArchiveMainIDB(ref data, session, 0x0f, cInfo.I);
                // Voltage angles are read before current angles. fiUfh.fi1 is the reference angle
                // that UNBic and FiUNBic pass on.
                this.fiUfh = new SmpArchiveMainFiDB(ref data, session, cInfo.Fi);
                this.fiIfh = new SmpArchiveMainFiDB(ref data, session, cInfo.Fi);
            }

            /*'Additional Funktionen Category 4*/
            if ((currentConfig.Function1 & 0xf7) == 0) additional = null;
            else additional = new SmpArchiveMainAdditionalDB(data, session, currentConfig.Function1, cInfo.Additional);

            /*'DC Messung Category 5 */
            if ((currentConfig.uS & 0x0f) == 0) Udc = null;
            else Udc = new SmpArchiveMainDCDB(ref data, session, currentConfig.uS, cInfo.DC, cInfo.DCMM);

            // Idc follows Udc in the stream.
            if ((currentConfig.iS & 0x0f) == 0) Idc = null;
            else Idc = new SmpArchiveMainDCDB(ref data, session, currentConfig.iS, cInfo.DC, cInfo.DCMM);
        }

        /// <summary>
        /// Serialises the record back into device archive layout, writing placeholder bytes for
        /// every absent block so the length always matches getArchiveLength.
        /// </summary>
        public override ByteArray toByteArray()
        {
            // The local conf shadows the conf member and holds only the archive config. Each test
            // below reads bits from it.
            SmpArcConfigDB conf = this.conf.arcConfig;
            // The buffer is sized from the config. Every block below appends either real data or
            // an AddBAUndefined placeholder chosen from the same config bits.
            ByteArray resultBA = new ByteArray(conf.getArchiveLength());
            // counter is reset to 0 so the appends start at the beginning of the buffer.
            resultBA.counter = 0;

            // A leading zero byte precedes the header properties.
            resultBA.append_u8((byte)0);

            // Header properties are written right after the leading zero byte, before any
            // measurement block.
            this.PropertiesToByteArray(ref resultBA);

            // The average block is always appended, as data or as a placeholder. AddBAUndefined
            // receives the config byte for that quantity.
            if (avg_uLN == null) SmpArchiveMainUDB.AddBAUndefined(conf.uLN, ref resultBA);
            else avg_uLN.toByteArray(ref resultBA);
            // Max and min are gated only by the 0x10 flag here. Max is written before min, in the
            // same order the parser reads them.
            if ((conf.uLN & 0x10) != 0)
            {
                if (max_uLN == null) SmpArchiveMainUDB.AddBAUndefined(conf.uLN, ref resultBA);
                else max_uLN.toByteArray(ref resultBA);
                if (min_uLN == null) SmpArchiveMainUDB.AddBAUndefined(conf.uLN, ref resultBA);
                else min_uLN.toByteArray(ref resultBA);
            }

            // Line-to-line blocks are written with only the three channel bits, mirroring the
            // parser.
            byte il = (byte)(conf.uLL & 0x07);
            // il holds the masked line-to-line channel bits. The name is local to this method and
            // has nothing to do with the current property iL.
            if (avg_uLL == null) SmpArchiveMainUDB.AddBAUndefined(il, ref resultBA);
            else avg_uLL.toByteArray(ref resultBA);
            if ((conf.uLL & 0x10) != 0)
            {
                if (max_uLL == null) SmpArchiveMainUDB.AddBAUndefined(il, ref resultBA);
                else max_uLL.toByteArray(ref resultBA);
                if (min_uLL == null) SmpArchiveMainUDB.AddBAUndefined(il, ref resultBA);
                else min_uLL.toByteArray(ref resultBA);
            }

            // Current placeholders receive the full iL byte, matching what the parser passes to
            // the current constructor.
            if (avg_iL == null) SmpArchiveMainIDB.AddBAUndefined(conf.iL, ref resultBA);
            else avg_iL.toByteArray(ref resultBA);
            if ((conf.iL & 0x10) != 0)
            {
                if (max_iL == null) SmpArchiveMainIDB.AddBAUndefined(conf.iL, ref resultBA);
                else max_iL.toByteArray(ref resultBA);
                if (min_iL == null) SmpArchiveMainIDB.AddBAUndefined(conf.iL, ref resultBA);
                else min_iL.toByteArray(ref resultBA);
            }

            // Voltage THD comes before current THD, as in the parser.
            if (avg_uTHD == null) SmpArchiveMainTHDDB.AddBAUndefined(conf.uTHD, ref resultBA);
            else avg_uTHD.toByteArray(ref resultBA);
            if ((conf.uTHD & 0x10) != 0)
            {
                if (max_uTHD == null) SmpArchiveMainTHDDB.AddBAUndefined(conf.uTHD, ref resultBA);
                else max_uTHD.toByteArray(ref resultBA);
                if (min_uTHD == null) SmpArchiveMainTHDDB.AddBAUndefined(conf.uTHD, ref resultBA);
                else min_uTHD.toByteArray(ref resultBA);
            }

            if (avg_iTHD == null) SmpArchiveMainTHDDB.AddBAUndefined(conf.iTHD, ref resultBA);
            else avg_iTHD.toByteArray(ref resultBA);
            if ((conf.iTHD & 0x10) != 0)
            {
                if (max_iTHD == null) SmpArchiveMainTHDDB.AddBAUndefined(conf.iTHD, ref resultBA);
                else max_iTHD.toByteArray(ref resultBA);
                if (min_iTHD == null) SmpArchiveMainTHDDB.AddBAUndefined(conf.iTHD, ref resultBA);
                else min_iTHD.toByteArray(ref resultBA);
            }

            // The static writer handles null plus or minus halves itself, so no null checks are
            // needed here.
            SmpArchiveMainPDB.toByteArray(ref resultBA, this.avg_P, this.avg_Pminus, conf.pwr);
            // Max and min power pairs are written only when the pwr 0x10 flag is set.
            if ((conf.pwr & 0x10) != 0)
            {
                SmpArchiveMainPDB.toByteArray(ref resultBA, this.max_P, this.max_Pminus, conf.pwr);
                SmpArchiveMainPDB.toByteArray(ref resultBA, this.min_P, this.min_Pminus, conf.pwr);
            }
            // Fundamental-harmonic power pairs follow total power, with pwrfh as their config
            // byte.
            SmpArchiveMainPDB.toByteArray(ref resultBA, this.avg_Pfh, this.avg_Pfhminus, conf.pwrfh);
            if ((conf.pwrfh & 0x10) != 0)
            {
                SmpArchiveMainPDB.toByteArray(ref resultBA, this.max_Pfh, this.max_Pfhminus, conf.pwrfh);
                SmpArchiveMainPDB.toByteArray(ref resultBA, this.min_Pfh, this.min_Pfhminus, conf.pwrfh);
            }
            // Reactive pairs come next, in the order the parser reads them.
            SmpArchiveMainPDB.toByteArray(ref resultBA, this.avg_Q, this.avg_Qminus, conf.var);
            if ((conf.var & 0x10) != 0)
            {
                SmpArchiveMainPDB.toByteArray(ref resultBA, this.max_Q, this.max_Qminus, conf.var);
                SmpArchiveMainPDB.toByteArray(ref resultBA, this.min_Q, this.min_Qminus, conf.var);
            }
            SmpArchiveMainPDB.toByteArray(ref resultBA, this.avg_Qfh, this.avg_Qfhminus, conf.varfh);
            if ((conf.varfh & 0x10) != 0)
            {
                SmpArchiveMainPDB.toByteArray(ref resultBA, this.max_Qfh, this.max_Qfhminus, conf.varfh);
                SmpArchiveMainPDB.toByteArray(ref resultBA, this.min_Qfh, this.min_Qfhminus, conf.varfh);
            }

            // Apparent power uses the instance writer when present and the PDB placeholder when
            // absent.
            if (avg_S == null) SmpArchiveMainPDB.AddBAUndefined(conf.VA, ref resultBA);
            else avg_S.toByteArray(ref resultBA);
            if ((conf.VA & 0x10) != 0)
            {
                if (max_S == null) SmpArchiveMainPDB.AddBAUndefined(conf.VA, ref resultBA);
                else max_S.toByteArray(ref resultBA);
                if (min_S == null) SmpArchiveMainPDB.AddBAUndefined(conf.VA, ref resultBA);
                else min_S.toByteArray(ref resultBA);
            }
            // Distortion power blocks end the power section.
            if (avg_D == null) SmpArchiveMainPDB.AddBAUndefined(conf.D, ref resultBA);
            else avg_D.toByteArray(ref resultBA);
            if ((conf.D & 0x10) != 0)
            {
                if (max_D == null) SmpArchiveMainPDB.AddBAUndefined(conf.D, ref resultBA);
                else max_D.toByteArray(ref resultBA);
                if (min_D == null) SmpArchiveMainPDB.AddBAUndefined(conf.D, ref resultBA);
                else min_D.toByteArray(ref resultBA);
            }

            // The frequency writer needs the whole archive config, not only the FreqAnal byte.
            if (fdb == null) SmpArchiveMainfDB.AddBAUndefined(conf.FreqAnal, ref resultBA);
            else ((QuadetorStructureArcConfig)fdb).toByteArray(ref resultBA, (SMP.SmpArcConfig)conf);

            // HarmBA is padded or truncated to exactly the configured harmonic length, so a config
            // change after loading still yields a correctly sized archive; missing harmonics
            // become zeros.
            ushort harmBaL = conf.getHarmLength();
            // With no harmonic bytes at all, harmBaL zero bytes are appended, so the length stays
            // consistent.
            if (this.HarmBA == null) resultBA.append_ByteArray(new byte[harmBaL]);
            else
            {
                // Example: 100 stored bytes with a configured length of 120 get 20 trailing zeros,
                // and with 80 the last 20 bytes are dropped.
                if (this.HarmBA.Length != harmBaL)
                {
                    byte[] temp = this.HarmBA;
                    Array.Resize<byte>(ref temp, harmBaL);
                    // The resized array replaces HarmBA on the object, so a call to toByteArray
                    // also changes the record's stored harmonics.
                    this.HarmBA = temp;
                }
                resultBA.append_ByteArray(this.HarmBA);
            }

            // Flicker is written unconditionally, as data or as a placeholder sized from the
            // flicker byte.
            if (flikr == null) SmpArchiveMainFlickerDB.AddBAUndefined(conf.flicker, ref resultBA);
            else flikr.toByteArray(ref resultBA);

            // This test checks bit 0x01 and writes all four channels, mirroring the parser.
            if ((conf.unbalance & 0x01) != 0)
            {
                // Placeholders use the fixed mask 0x0f, matching the four-channel reads in the
                // parser.
                if (this.Ufh == null) SmpArchiveMainUDB.AddBAUndefined((byte)0x0f, ref resultBA);
                else this.Ufh.toByteArray(ref resultBA);

                if (this.Ifh == null) SmpArchiveMainIDB.AddBAUndefined((byte)0x0f, ref resultBA);
                else this.Ifh.toByteArray(ref resultBA);

                // Angle placeholders take no config byte. Voltage angles come before current
                // angles, as in the parser.
                if (this.fiUfh == null) SmpArchiveMainFiDB.AddBAUndefined(ref resultBA);
                else this.fiUfh.toByteArray(ref resultBA);

                if (this.fiIfh == null) SmpArchiveMainFiDB.AddBAUndefined(ref resultBA);
                else this.fiIfh.toByteArray(ref resultBA);
            }

            // When additional data is enabled but absent, an empty object with the config byte
            // writes the placeholder bytes.
            if ((conf.Function1 & 0xf7) != 0)
            {
                // additional.toByteArray receives resultBA without ref, unlike the other block
                // writers.
                if (additional != null) additional.toByteArray(resultBA);
                else
                {
                    // A new object is created in the record's own Session only to emit the
                    // placeholder.
                    var f = new SmpArchiveMainAdditionalDB(Session);
                    f.cfg = conf.Function1;
                    f.toByteArray(resultBA);
                }
            }

            // Udc is passed even when null, along with the uS byte. Nothing is written for DC
            // voltage when no uS channel bit is set.
            if ((conf.uS & 0x0f) != 0) SmpArchiveMainDCDB.AddBA(Udc, conf.uS, ref resultBA);

            // DC current follows DC voltage under its own iS channel bits.
            if ((conf.iS & 0x0f) != 0) SmpArchiveMainDCDB.AddBA(Idc, conf.iS, ref resultBA);


            // The CRC is computed over everything appended so far, so it must remain the last
            // step.
            resultBA.genCrc();
            //calc crc
            return resultBA;
        }
        /// <summary>
        /// XPO session constructor. It leaves loadFromDB, conf and mtnMtp for FromActData or
        /// OnLoaded to set.
        /// </summary>
        public SmpArchiveMainDB(Session session)
            : base(session)
        { }
        /// <summary>
        /// The parameterless form binds the object to XPO's default session.
        /// </summary>
        public SmpArchiveMainDB()
            : base(Session.DefaultSession)
        { }

        /// <summary>
        /// Rebuilds mtnMtp from the stored config and measurement name; used after XPO loads the
        /// object.
        /// </summary>
        private void setMTN()
        {
            // Reads conf and key.measName, so both must already be populated. OnLoaded calls it
            // after base.OnLoaded.
            this.mtnMtp = new MTNMTP(this.conf, this.key.measName);
        }
        #endregion

        #region ConvertToDelayed
        /// <summary>
        /// Moves the values held in private fields into XPO delayed storage; the setters route
        /// there only once loadFromDB is true, which the base call is expected to set.
        /// </summary>
        internal override void ConvertToDelayed()
        {
            // The base call runs first. The assignments below write to delayed storage only when
            // loadFromDB is true by then.
            base.ConvertToDelayed();

            // The list covers the backing fields declared in this class. A new backing field must
            // be added here as well, or its value never reaches delayed storage.
            this.avg_D = this._avg_D;
            this.avg_iL = this._avg_iL;
            this.avg_iTHD = this._avg_iTHD;
            this.avg_P = this._avg_P;
            this.avg_Pfh = this._avg_Pfh;
            this.avg_Pfhminus = this._avg_Pfhminus;
            this.avg_Pminus = this._avg_Pminus;
            this.avg_Q = this._avg_Q;
            this.avg_Qfh = this._avg_Qfh;
            this.avg_Qfhminus = this._avg_Qfhminus;
            this.avg_Qminus = this._avg_Qminus;
            this.avg_S = this._avg_S;
            // The fundamental current angle and magnitude move to delayed storage like the other
            // children.
            this.fiIfh = this._fiIfh;
            this.Ifh = this._Ifh;
            this.max_D = this._max_D;
            this.max_iL = this._max_iL;
            this.max_iTHD = this._max_iTHD;
            this.max_P = this._max_P;
            this.max_Pfh = this._max_Pfh;
            this.max_Pfhminus = this._max_Pfhminus;
            this.max_Pminus = this._max_Pminus;
            this.max_Q = this._max_Q;
            this.max_Qfh = this._max_Qfh;
            this.max_Qfhminus = this._max_Qfhminus;
            this.max_Qminus = this._max_Qminus;
            this.max_S = this._max_S;
            this.min_D = this._min_D;
            this.min_iL = this._min_iL;
            this.min_iTHD = this._min_iTHD;
            this.min_P = this._min_P;
            this.min_Pfh = this._min_Pfh;
            this.min_Pfhminus = this._min_Pfhminus;
            this.min_Pminus = this._min_Pminus;
            this.min_Q = this._min_Q;
            this.min_Qfh = this._min_Qfh;
            this.min_Qfhminus = this._min_Qfhminus;
            this.min_Qminus = this._min_Qminus;
            this.min_S = this._min_S;
        }
        #endregion

        /// <summary>
        /// Builds one record per sample index from column-wise values, where data[j] holds the
        /// values for Properties[j].
        /// </summary>
        public static List<SmpArchiveMainDB> CreateFromValueArray(IList<double>[] data, IList<string> Properties, SmpConfigsDB configs, SmpMeasNameDB record)
        {
            // Returns null, not an empty list, when either argument is null.
            if (Properties == null || data == null)
                return null;

            // Columns beyond the shorter of data and Properties are ignored.
            int l = Math.Min(data.Length,Properties.Count);
            SmpArchiveMainDB dbEntry;
            List<SmpArchiveMainDB> result = new List<SmpArchiveMainDB>();
            ByteArray ba = new ByteArray(10000);
            // ClassInfos is built once from the record's session and handed to every constructor
            // call.
            ClassInfos ci = new ClassInfos(record.Session, typeof(SmpArchiveMainDB));

            // Despite its name, minCount takes the longest column; shorter columns are skipped per
            // row, leaving those properties unset.
            int minCount = 0;
            // Example: columns of 3 and 5 values and one null column give minCount 5, so rows 3
            // and 4 set only the 5-value column.
            for (int j = 0; j < l; j++)
            {
                if (data[j] == null) continue;
                if (minCount < data[j].Count) minCount = data[j].Count;
            }

            // The shared buffer ba and class infos are reused for every entry; loadFromDB false
            // keeps values in the private fields.
            for (int i = 0; i < minCount; i++)
            {
                // With loadFromDB false, the parsing constructor still reads blocks from ba
                // according to configs, before any value is overwritten.
                dbEntry = new SmpArchiveMainDB(ba, configs, record.Session, record, ci, false);
                // Records built this way get an invalid time marker, since the input carries no
                // timestamp.
                dbEntry.key.Time = QUADETORTime.QuadetorInvalidTime;

                for (int j = 0; j < l; j++)
                {
                    if (data[j] == null || data[j].Count <= i) continue;
                    // Each value is assigned by property name through SetMemberValue. Names that
                    // match no member are left to that helper.
                    QUADETOR.Types.PropertyFunctions.SetMemberValue(dbEntry, Properties[j], data[j][i]);
                }

                result.Add(dbEntry);
            }
            return result;
        }

        /// <summary>
        /// Row-wise variant: each data[i] is one record, with values in Properties order; a row
        /// shorter than Properties leaves the remaining properties unset.
        /// </summary>
        public static List<SmpArchiveMainDB> CreateFromValueArray2(IList<object>[] data, IList<string> Properties, SmpConfigsDB configs, SmpMeasNameDB record)
        {
            if (Properties == null || data == null)
                return null;

            int l;
            SmpArchiveMainDB dbEntry;
            List<SmpArchiveMainDB> result = new List<SmpArchiveMainDB>();
            ByteArray ba = new ByteArray(10000);
            ClassInfos ci = new ClassInfos(record.Session, typeof(SmpArchiveMainDB));

            // Every data[i] must be non-null, because its Count is read without a check.
            for (int i = 0; i < data.Length; i++)
            {
                dbEntry = new SmpArchiveMainDB(ba, configs, record.Session, record, ci, false);
                dbEntry.key.Time = QUADETORTime.QuadetorInvalidTime;
                // Example: a row of 3 values with 5 property names sets the first 3 properties and
                // leaves the other 2 as parsed.
                l = Math.Min(data[i].Count, Properties.Count);
                for (int j = 0; j < l; j++)
                {
                    QUADETOR.Types.PropertyFunctions.SetMemberValue(dbEntry, Properties[j], data[i][j]);
                }
                result.Add(dbEntry);
            }
            return result;
        }
        /// <summary>
        /// Single-row variant that takes the buffer and class infos from the caller so repeated
        /// calls avoid reallocating them.
        /// </summary>
        public static SmpArchiveMainDB CreateFromValueArray3(ByteArray ba, ClassInfos ci, List<object> data, IList<string> Properties, SmpConfigsDB configs, SmpMeasNameDB record)
        {
            if (Properties == null || data == null)
                return null;

            int l;
            // The caller owns ba and ci and passes the same ones on repeated calls.
            SmpArchiveMainDB dbEntry = new SmpArchiveMainDB(ba, configs, record.Session, record, ci, false);
            dbEntry.key.Time = QUADETORTime.QuadetorInvalidTime;
            // If data has more entries than Properties, the extra entries are ignored.
            l = Math.Min(data.Count, Properties.Count);
            for (int j = 0; j < l; j++)
            {
                QUADETOR.Types.PropertyFunctions.SetMemberValue(dbEntry, Properties[j], data[j]);
            }
            return dbEntry;
        }

        /// <summary>
        /// After XPO loads a record, mtnMtp is restored and the harmonic flags are set so derived
        /// harmonic data is recomputed.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            setMTN();
            // Both harmonic flags are raised after each load, so derived harmonic results are
            // rebuilt from the loaded HarmBA.
            HarmChanged = true;
            HarmRChanged = true;
        }

        /// <summary>
        /// Builds an in-memory record from live readings; loadFromDB false keeps every value in the
        /// private fields.
        /// </summary>
        public static SmpArchiveMainDB FromActData(QUADETOR.Structures.SMP.SmpActData aData, Session s, SmpConfigsDB cfg, SmpMeasNameDB rec, DateTime time)
        {
            // The session constructor parses no bytes. Every member below is set by hand.
            SmpArchiveMainDB result = new SmpArchiveMainDB(s);
            // mtnMtp is set before any child is assigned or read, because the getters copy it into
            // their results.
            result.mtnMtp = new MTNMTP(cfg, rec);
            // loadFromDB false must come before the property assignments, so that the setters fill
            // the private fields.
            result.loadFromDB = false;
            result.key = new SmpArchiveMainDBKey() { measName = rec, Time = time };
            result.conf = cfg;
            // Only averages are filled. Max and min stay null, and toByteArray writes placeholders
            // for them when the config requests them.
            result.avg_uLN = new SmpArchiveMainUDB(s) { u1 = aData.uLN[0], u2 = aData.uLN[1], u3 = aData.uLN[2], u4 = aData.uLN[3] };
            // Line-to-line voltage has three channels, so u4 is not set.
            result.avg_uLL = new SmpArchiveMainUDB(s) { u1 = aData.uLL[0], u2 = aData.uLL[1], u3 = aData.uLL[2] };
            result.avg_iL = new SmpArchiveMainIDB(s) { i1 = aData.iL[0], i2 = aData.iL[1], i3 = aData.iL[2], i4 = aData.iL[3] };

            // Index 4 of the power arrays is used for the fourth slot, so index 3 is skipped, and
            // the loop below does the same.
            result.avg_P = new SmpArchiveMainPDB(s) { _p1 = aData.pwr[0], _p2 = aData.pwr[1], _p3 = aData.pwr[2], _p4 = aData.pwr[4] };
            result.avg_Q = new SmpArchiveMainPDB(s) { _p1 = aData.var[0], _p2 = aData.var[1], _p3 = aData.var[2], _p4 = aData.var[4] };

            result.avg_Pfh = new SmpArchiveMainPDB(s) { _p1 = aData.pwrfh[0], _p2 = aData.pwrfh[1], _p3 = aData.pwrfh[2], _p4 = aData.pwrfh[4] };
            result.avg_Qfh = new SmpArchiveMainPDB(s) { _p1 = aData.varfh[0], _p2 = aData.varfh[1], _p3 = aData.varfh[2], _p4 = aData.varfh[4] };

            // vals collects S and vars collects D per channel, with index 3 the fourth slot used
            // by the initializers below.
            var vals = new float[4];
            var vars = new float[4];
            float p, q, d2, u;
            for (int j = 0; j < 4; j++)
            {
                p = aData.pwr[j == 3 ? 4 : j];
                q = aData.var[j == 3 ? 4 : j];
                // 0xffff marks a missing voltage or current; S and D become negative infinity for
                // that channel.
                if (aData.uLN[j] == 0xffff || aData.iL[j] == 0xffff)
                {
                    vars[j] = float.NegativeInfinity;
                    vals[j] = float.NegativeInfinity;
                }
                else
                {
                    // Apparent power is derived from scaled U and I. If uLN and iL are integer
                    // types, the division by 40 truncates before the multiply. Example: uLN 9200
                    // and iL 5000 give 230 * 5000 / 5000 = 230.
                    u = aData.uLN[j] / 40 * aData.iL[j] / 5000;
                    vals[j] = u;
                    // When P or Q is NaN or infinite, S is kept but D becomes negative infinity
                    // for that channel.
                    if (QUADETORConvert.IsNaNorInfinity(p) || QUADETORConvert.IsNaNorInfinity(q))
                        vars[j] = float.NegativeInfinity;
                    else
                    {
                        // Distortion power D is sqrt(S² − P² − Q²), clamped to 0 when rounding
                        // makes the radicand negative. Example: S 5, P 3, Q 4 gives D 0.
                        d2 = vals[j] * vals[j] - p * p - q * q;
                        // Example: S 10, P 6 and Q 6 give d2 = 100 − 36 − 36 = 28, so D is about
                        // 5.29.
                        if (d2 < 0)
                            vars[j] = 0;
                        else
                            vars[j] = (float)Math.Sqrt(d2);
                    }
                }
            }

            result.avg_S = new SmpArchiveMainPDB(s) { _p1 = vals[0], _p2 = vals[1], _p3 = vals[2], _p4 = vals[3] };
            result.avg_D = new SmpArchiveMainPDB(s) { _p1 = vars[0], _p2 = vars[1], _p3 = vars[2], _p4 = vars[3] };

            // THD values are copied for all four channels without conversion.
            result.avg_iTHD = new SmpArchiveMainTHDDB(s) { t1 = aData.iTHD[0], t2 = aData.iTHD[1], t3 = aData.iTHD[2], t4 = aData.iTHD[3] };
            result.avg_uTHD = new SmpArchiveMainTHDDB(s) { t1 = aData.uTHD[0], t2 = aData.uTHD[1], t3 = aData.uTHD[2], t4 = aData.uTHD[3] };
            // Phasor data is optional; without it the unbalance values stay null and the
            // symmetrical components return NaN.
            if (aData.Phasors != null)
            {
                // Angle arrays must have at least four entries, since index 3 is read for the
                // fourth slot.
                result.fiUfh = new SmpArchiveMainFiDB(s) { fi1 = aData.Phasors.FiU[0], fi2 = aData.Phasors.FiU[1], fi3 = aData.Phasors.FiU[2], fi4 = aData.Phasors.FiU[3] };
                result.fiIfh = new SmpArchiveMainFiDB(s) { fi1 = aData.Phasors.FiI[0], fi2 = aData.Phasors.FiI[1], fi3 = aData.Phasors.FiI[2], fi4 = aData.Phasors.FiI[3] };

                result.Ufh = new SmpArchiveMainUDB(s) { u1 = aData.Phasors.Uf[0], u2 = aData.Phasors.Uf[1], u3 = aData.Phasors.Uf[2], u4 = aData.Phasors.Uf[3] };
                result.Ifh = new SmpArchiveMainIDB(s) { i1 = aData.Phasors.If[0], i2 = aData.Phasors.If[1], i3 = aData.Phasors.If[2], i4 = aData.Phasors.If[3] };
            }
            // Status flags, input/output state and overflow flags are copied as they are.
            result.flags = aData.flags;

            // Only the three Pst values are stored, each scaled and checked through Flik.
            result.flikr = new SmpArchiveMainFlickerDB(s) { flikr_Pst1 = Flik(aData.pst[0]), flikr_Pst2 = Flik(aData.pst[1]), flikr_Pst3 = Flik(aData.pst[2]) };

            // This placeholder is replaced by the encoded harmonics further down.
            result.HarmBA = new byte[5];

            result.IO = aData.inputOutput;
            result.OverflowStatus = aData.overfl;
            result.UnderflowStatus = aData.underfl;

            SmpArcConfigDB ri = cfg.arcConfig;
            // The low six bits hold the highest order minus one; bit 0x80 selects a full order
            // sweep and bit 0x40 adds the angle block.
            int harmOrder = (ri.harm_degree & 0x3f) + 1;
            // In real/imag mode every order from 0 to harmOrder − 1 is written. Otherwise every
            // second one is written.
            bool real_imag = (ri.harm_degree & 0x80) != 0;
            bool magn_angle = (ri.harm_degree & 0x40) != 0;
            // ba is sized from getHarmLength, the same length toByteArray pads or truncates HarmBA
            // to.
            int harmLength = ri.getHarmLength();
            byte harm = ri.harm;
            byte interHarm = ri.interharm;
            ByteArray ba = new ByteArray(harmLength);
            // Both branches write the same order: voltage harmonics, current harmonics, voltage
            // interharmonics, current interharmonics, then angles when enabled.
            if (real_imag)
            {
                for (int j = 0; j < 4; j++)
                {
                    // Bits 0–3 of harm select voltage channels, and bits 4–7 select current
                    // channels.
                    if ((harm & (1 << j)) != 0)
                    {
                        // Example: harm_degree low bits 7 give harmOrder 8, so each selected
                        // voltage channel adds 8 unsigned 16-bit values, or 16 bytes.
                        for (int i = 0; i < harmOrder; i++)
                            ba.append_u16(aData.HsgU[j][i]);
                    }
                }
                for (int j = 0; j < 4; j++)
                {
                    // 16 << j tests bits 0x10, 0x20, 0x40 and 0x80, one per current channel 0 to
                    // 3.
                    if ((harm & (16 << j)) != 0)
                    {
                        for (int i = 0; i < harmOrder; i++)
                            ba.append_u16(aData.HsgI[j][i]);
                    }
                }
                for (int j = 0; j < 4; j++)
                {
                    // Interharmonic voltage channels use the low four bits of the interharm byte.
                    if ((interHarm & (1 << j)) != 0)
                    {
                        for (int i = 0; i < harmOrder; i++)
                            ba.append_u16(aData.IHsgU[j][i]);
                    }
                }
                for (int j = 0; j < 4; j++)
                {
                    // Interharmonic current channels use the high four bits of interharm.
                    if ((interHarm & (16 << j)) != 0)
                    {
                        for (int i = 0; i < harmOrder; i++)
                            ba.append_u16(aData.IHsgI[j][i]);
                    }
                }
                if (magn_angle)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        // Angles are written only for channels whose current bit is set, as signed
                        // 16-bit values.
                        if ((harm & (16 << j)) != 0)
                        {
                            for (int i = 0; i < harmOrder; i++)
                                ba.append_s16(aData.FiHsgUI[j][i]);
                        }
                    }
                }
            }
            else
            {
                for (int j = 0; j < 4; j++)
                {
                    if ((harm & (1 << j)) != 0)
                    {
                        // Outside real/imag mode only every second order is stored, starting at
                        // index 0. Example: harmOrder 8 stores indices 0, 2, 4 and 6.
                        for (int i = 0; i < harmOrder; i += 2)
                            ba.append_u16(aData.HsgU[j][i]);
                    }
                }
                for (int j = 0; j < 4; j++)
                {
                    if ((harm & (16 << j)) != 0)
                    {
                        // Example: harmOrder 8 writes indices 0, 2, 4 and 6, or 8 bytes per
                        // selected current channel.
                        for (int i = 0; i < harmOrder; i += 2)
                            ba.append_u16(aData.HsgI[j][i]);
                    }
                }
                for (int j = 0; j < 4; j++)
                {
                    if ((interHarm & (1 << j)) != 0)
                    {
                        for (int i = 0; i < harmOrder; i += 2)
                            ba.append_u16(aData.IHsgU[j][i]);
                    }
                }
                for (int j = 0; j < 4; j++)
                {
                    if ((interHarm & (16 << j)) != 0)
                    {
                        for (int i = 0; i < harmOrder; i += 2)
                            ba.append_u16(aData.IHsgI[j][i]);
                    }
                }
                if (magn_angle)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        if ((harm & (16 << j)) != 0)
                        {
                            // Angles follow the same every-second-order step as the magnitudes in
                            // this branch.
                            for (int i = 0; i < harmOrder; i += 2)
                                ba.append_s16(aData.FiHsgUI[j][i]);
                        }
                    }
                }
            }
            // HarmBA takes the whole backing array of ba.
            result.HarmBA = ba.bytes;

            // 0xffff is kept when no output config exists, marking the analog input as absent.
            ushort freqAnal = 0xffff;
            if (result.conf.outputConfig != null)
            {
                // Example without the offset: analog 10, q 2 and k 4 give (10 − 2) / 4 × 40 = 80,
                // which is stored as a ushort.
                var II = result.conf.outputConfig.Input;
                // Devices that have both the ch6 and ch3corr flags get an extra fixed offset
                // before the linear input scaling.
                if ((rec.identifyDB.DeviceTypeDB & (DeviceTypeDB.ch6 | DeviceTypeDB.ch3corr)) == (DeviceTypeDB.ch6 | DeviceTypeDB.ch3corr))
                    freqAnal = (ushort)((aData.analogValue - II.q + 55.5279f) / II.k * 40f);
                else
                    freqAnal = (ushort)((aData.analogValue - II.q) / II.k * 40f);
            }

            // Frequency and the scaled analog value fill a new frequency block, and the analog
            // result goes into avg_temp.
            result.fdb = new SmpArchiveMainfDB(s) { avg_f = aData.freq, avg_temp = freqAnal };
            return result;
        }
        /// <summary>
        /// Scales a flicker reading down by 100 for storage; NaN, infinity or values above 9000 map
        /// to the 0xffff missing marker.
        /// </summary>
        private static ushort Flik(float f)
        {
            // Example: 250 stores 2, since the cast truncates 2.5, while 9500 stores 0xffff.
            if (QUADETORConvert.IsNaNorInfinity(f) || f > 9000f)
                return 0xffff;
            return (ushort)(f / 100);
        }
    }
}
