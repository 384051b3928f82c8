/*
 * Wraps an HDO archive record as a persistent object and adds read-only display properties. These
 * turn its raw codes into text and its raw levels into volts. The key struct is a field whose
 * owner is set to this record in both constructors, so the key's time and phase read and write the
 * record's own fields. Measurement and configuration come from the first constructor's arguments.
 */
using System;
using QUADETOR.Structures.SMP;
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Types;
using DevExpress.Data.Filtering;

namespace ENVIS.Model
{
    public class SmpArchiveHDODB : SmpArchiveHDO
    {
        /// <summary>
        /// Indexed by the raw Type value; entry 0 is null, so type 0 shows no text.
        /// </summary>
        public static string[] HDOTypes = new string[] { null, "ZPA-II-k", "ZPA-II", "Ricontig" };

        [Key,Persistent]
        public SmpArchiveHDODBKey key;
        public SmpConfigsDB conf;

        /// <summary>
        /// key is a field, not a property, so assigning its members changes the stored key in
        /// place.
        /// </summary>
        public SmpArchiveHDODB(ByteArray structure, Session session, SmpMeasNameDB measName, SmpConfigsDB config) :
            base(null, structure, session)
        {
            conf = config;
            key.owner = this;
            key.measName = measName;
        }

        /// <summary>
        /// Only the owner is set here; the measurement name stays unset until it is assigned.
        /// </summary>
        public SmpArchiveHDODB(Session session)
            : base(session)
        {
            key.owner = this;
        }

        #region NonPersistent
        [QuantityDescript("Time", "s", "Time")]
        [NonPersistent]
        public DateTime TimeLocal { get { return TimeN.ToLocalTime(); } set { TimeN = value.ToUniversalTime(); } }

        /// <summary>
        /// A Type at or past the table length yields null rather than an exception.
        /// </summary>
        [QuantityDescript("Type", "", "Code")]
        public string TypeC { get { if (HDOTypes.Length <= Type) return null; return HDOTypes[Type]; } }

        /// <summary>
        /// Lists the numbers of the set bits of A, from bit 0 as 1 up to bit 7 as 8, separated by
        /// spaces. For example, A = 5 gives "1 3" and A = 0 gives null; appending to a null string
        /// starts from empty text.
        /// </summary>
        [QuantityDescript("A", "", "Code")]
        public string AC
        {
            get
            {
                string r = null;
                if ((A & 1) != 0)
                    r += r == null ? "1" : " 1";
                if ((A & 2) != 0)
                    r += r == null ? "2" : " 2";
                if ((A & 4) != 0)
                    r += r == null ? "3" : " 3";
                if ((A & 8) != 0)
                    r += r == null ? "4" : " 4";
                if ((A & 16) != 0)
                    r += r == null ? "5" : " 5";
                if ((A & 32) != 0)
                    r += r == null ? "6" : " 6";
                if ((A & 64) != 0)
                    r += r == null ? "7" : " 7";
                if ((A & 128) != 0)
                    r += r == null ? "8" : " 8";
                return r;
            }
        }

        /// <summary>
        /// Decodes B by the same rule as AC.
        /// </summary>
        [QuantityDescript("B", "", "Code")]
        public string BC
        {
            get
            {
                string r = null;
                if ((B & 1) != 0)
                    r += r == null ? "1" : " 1";
                if ((B & 2) != 0)
                    r += r == null ? "2" : " 2";
                if ((B & 4) != 0)
                    r += r == null ? "3" : " 3";
                if ((B & 8) != 0)
                    r += r == null ? "4" : " 4";
                if ((B & 16) != 0)
                    r += r == null ? "5" : " 5";
                if ((B & 32) != 0)
                    r += r == null ? "6" : " 6";
                if ((B & 64) != 0)
                    r += r == null ? "7" : " 7";
                if ((B & 128) != 0)
                    r += r == null ? "8" : " 8";
                return r;
            }
        }

        /// <summary>
        /// Reads P as sixteen 2-bit fields starting at the most significant bits; field n is (P
        /// &gt;&gt; (30 - 2(n-1))) &amp; 3. Value 1 adds n to the OFF list, 2 adds it to the ON
        /// list, and 3 adds it to both. For example, top bits 10 and lowest bits 01 give "ON:
        /// 1;OFF: 16", and no set field gives null.
        /// </summary>
        [QuantityDescript("DP", "", "Code")]
        public string PC
        {
            get
            {
                string ON = null, OFF = null;
                for (int i = 0; i < 32; i += 2)
                {

                    switch ((P >> 30 - i) & 3)
                    {
                        case 0: break;
                        case 1: OFF += " " + (i / 2 + 1); break;
                        case 2: ON += " " + (i / 2 + 1); break;
                        case 3: ON += " " + (i / 2 + 1); OFF += " " + (i / 2 + 1); break;
                        default: break;
                    }
                }
                string ret = null;
                if (ON != null)
                {
                    ret = "ON:" + ON;
                }
                if (OFF != null)
                {
                    ret += (ret == null ? "OFF:" : ";OFF:") + OFF;
                }
                return ret;
            }
        }

        /// <summary>
        /// Joins the binary forms of A, B and P with single spaces; A and B use the reversed form.
        /// </summary>
        [QuantityDescript("Binary", "", "")]
        public string BinC { get { return (QUADETORConvert.ToBinReverse(A) + " " + QUADETORConvert.ToBinReverse(B) + " " + QUADETORConvert.ToBin(P)); } }

        /// <summary>
        /// Shows the stored zero-based phase plus one, so PhaseN 0 reads "1".
        /// </summary>
        [QuantityDescript("Phase", "", "")]
        public string PhaseC { get { return (PhaseN + 1).ToString(); } }

        /// <summary>
        /// Scales the raw value by MTNc / 40 from the install configuration; for example, raw 20
        /// with MTNc 100 gives 50 V. Without a configuration or install configuration the result is
        /// NaN. The next four properties follow the same rule.
        /// </summary>
        [QuantityDescript("Urcmax", "V", "")]
        public float MaxC { get { if (conf != null && conf.installConfig != null) return (Max * conf.installConfig.MTNc / 40); return float.NaN; } }

        [QuantityDescript("Urcavg", "V", "")]
        public float Avr1C { get { if (conf != null && conf.installConfig != null) return (Avr1 * conf.installConfig.MTNc / 40); return float.NaN; } }
        [QuantityDescript("Urcmin", "V", "")]
        public float MinC { get { if (conf != null && conf.installConfig != null) return (Min * conf.installConfig.MTNc / 40); return float.NaN; } }
        [QuantityDescript("ULN", "V", "")]
        public float UlnC { get { if (conf != null && conf.installConfig != null) return (ULN * conf.installConfig.MTNc / 40); return float.NaN; } }
        [QuantityDescript("ULL", "V", "")]
        public float UllC { get { if (conf != null && conf.installConfig != null) return (ULL * conf.installConfig.MTNc / 40); return float.NaN; } }

        [QuantityDescript("frc", "Hz", "")]
        public float Freq { get { return f; } }

        #endregion
    }

    /// <summary>
    /// Built the same way as the persistent class, for records that are not stored.
    /// </summary>
    [NonPersistent]
    public class SmpArchiveHDODB_NP : SmpArchiveHDODB
    {
        public SmpArchiveHDODB_NP(ByteArray structure, Session session, SmpMeasNameDB measName, SmpConfigsDB config)
            : base(structure, session, measName, config)
        { }
    }    
}
