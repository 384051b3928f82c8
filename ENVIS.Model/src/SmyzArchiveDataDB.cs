/*
 * Holds one archive record from a measuring device as a persistent XPO object. It parses the
 * record from a big-endian byte layout whose fields are switched on and off by bit fields of a
 * status object, and it writes the record back in the same layout. The status that drives the
 * layout and all scaling is statusS. Profile archives (archType > 0) use the shared
 * SmyzStatusDB.ProfileStatus, and other archives use the status passed in. statusS is recomputed
 * whenever key or status is assigned, so archType must be set before status and before parsing.
 * The computed properties scale raw values through base-class helpers and return NaN for
 * quantities the status marks as not recorded, while SetHarm rebuilds the harmonic tables when the
 * inherited harmchanged flag is set.
 */
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures.SMY_Z;
using QUADETOR.Types;
using System;

namespace ENVIS.Model {
    /// <summary>
    /// The raw fields used below (U1, I1, P1, PF, Fr, T, ThdU, HarU1 and the rest) are inherited.
    /// This class adds the key, the minus-direction powers, and the status-dependent layout and
    /// scaling.
    /// </summary>
    public class SmyzArchiveDataDB : SmyzBaseData {
        #region Overrides

        /// <summary>
        /// Profile archives always return 600. Otherwise the value is decoded from the two BCD
        /// bytes of status.RecInt: recInt[1] gives the units, recInt[0] is multiplied by 60, and
        /// the sum is multiplied by 10. A missing status, a null RecInt or more than two bytes
        /// falls back to 10.
        /// </summary>
        public override int GetRecordPeriod() {
            if (_key.archType > 0) {
                return 600;
            }
            if (_status == null) {
                return 10;
            }
            byte[] recInt = _status.RecInt;
            if (recInt == null || recInt.Length > 2) {
                return 10;
            }
            // In BCD the high nibble holds the tens and the low nibble the ones. For RecInt {0x01,
            // 0x30}, bcd1 is 30 and bcd2 is 1, so the result is (30 + 1*60)*10 = 900.
            byte bcd1 = recInt[1];
            byte bcd2 = recInt[0];
            return ((((bcd1 >> 4) * 10) + (bcd1 & 0x0F) + (((bcd2 >> 4) * 10) + (bcd2 & 0x0F)) * 60) * 10);
        }

        /// <summary>
        /// A record describes a single instant, so the range starts and ends at key.Time.
        /// </summary>
        public override DateRange GetDateRange() {
            return new DateRange(key.Time, key.Time);
        }
        #endregion

        /// <summary>
        /// Set only by the constructor that checks for empty records. NonPersistent keeps it out of
        /// the database.
        /// </summary>
        [NonPersistent]
        public bool isEmpty = false;

        /// <summary>
        /// The constructors write into this struct directly, bypassing the key setter, so statusS
        /// is refreshed only when status is assigned afterwards.
        /// </summary>
        private SmyArchiveDBKey _key;
        /// <summary>
        /// Minus-direction power per phase. These are present in the record only when hasPMinus
        /// holds, and the Pm*c properties negate them before scaling.
        /// </summary>
        private int _Pm1;
        private int _Pm2;
        private int _Pm3;
        /// <summary>
        /// Caches filled by SetHarm. The outer index is the phase, and inner index 0 holds the
        /// fundamental as 100.
        /// </summary>
        private float[][] _HarmU;
        private float[][] _HarmI;
        /// <summary>
        /// The status as supplied by the caller, kept even for profile archives where statusS
        /// ignores it.
        /// </summary>
        private SmyzStatusDB _status;
        /// <summary>
        /// Effective status for layout, emptiness checks and every computed property. It is null
        /// until status or key has been assigned.
        /// </summary>
        private SmyzStatusDB statusS;

        /// <summary>
        /// Constructor used when XPO loads the object. The key and status are set later through
        /// their setters, and those setters fill statusS.
        /// </summary>
        public SmyzArchiveDataDB(Session session) : base(session) { }

        /// <summary>
        /// measName and archType are written before status is assigned, so the status setter picks
        /// the right statusS for fromByteArray. Time keeps its default unless the record carries a
        /// header time or a trailing timestamp.
        /// </summary>
        public SmyzArchiveDataDB(ByteArray structure, byte archType, SmyzConfigDB conf, SmpMeasNameDB measName, SmyzStatusDB status, Session session) : base(session) {
            _key.measName = measName;
            _key.archType = archType;
            config = conf;
            this.status = status;
            fromByteArray(structure);
        }

        /// <summary>
        /// Unpacks an SMYConfigs into its config and status and delegates to the constructor above.
        /// </summary>
        public SmyzArchiveDataDB(ByteArray structure, byte archType, SMYConfigs conf, SmpMeasNameDB measName, Session session) : this(structure, archType, conf.config, measName, conf.status, session) {
        }

        /// <summary>
        /// measureTime is the fallback time and is overwritten if the record holds its own time.
        /// The emptiness result is returned through isEMPTY and also kept in isEmpty.
        /// </summary>
        public SmyzArchiveDataDB(ByteArray structure, byte archType, SmyzConfigDB conf, DateTime measureTime, SmpMeasNameDB measName, SmyzStatusDB status, Session session, out bool isEMPTY) : base(session) {
            _key.Time = measureTime;
            _key.measName = measName;
            _key.archType = archType;
            config = conf;
            this.status = status;
            fromByteArrayEmpty(structure, out isEMPTY);
            isEmpty = isEMPTY;
        }

        /// <summary>
        /// Parses the fields in a fixed order, with each block present only when statusS enables
        /// it. The same checks appear in fromByteArrayEmpty and toByteArray, so any layout change
        /// must be made in all three.
        /// </summary>
        public override void fromByteArray(ByteArray structure) {
            // The expected length depends on statusS and archType. The buffer may be exactly that
            // length or 8 bytes longer, and the extra 8 bytes are a trailing timestamp.
            int structLength = statusS.GetArchiveLength(key.archType);
            ByteArray.checkNullAndLength(structure, "SmyzAllActData", structLength, structLength + 8);
            // Resets the read position so a buffer that was read before is parsed from offset 0.
            structure.counter = 0;            
            // When Reserve5 bit 0 is set, the record begins with a 32-bit device time.
            if ((statusS.Reserve5 & 1) != 0) {
                _key.Time = QUADETORTime.GetSMYArchiveTime(structure.read_u32_BE());
            }

            // The low two bits of UConf give the number of voltage phases, from 0 to 3.
            byte uCount = (byte)(statusS.UConf & 0x3);
            if (uCount > 0) {
                U1 = structure.read_u16_BE();
            }
            if (uCount > 1) {
                U2 = structure.read_u16_BE();
            }
            if (uCount > 2) {
                U3 = structure.read_u16_BE();
            }

            // The count is masked with 0x7, but at most three currents are read. The current
            // properties test only the low two bits.
            byte iCount = (byte)(statusS.IConf & 0x7);
            if (iCount > 0) {
                I1 = (short)structure.read_u16_BE();
            }
            if (iCount > 1) {
                I2 = (short)structure.read_u16_BE();
            }
            if (iCount > 2) {
                I3 = (short)structure.read_u16_BE();
            }
            // Profile archives carry an extra 16-bit value here. It is read to keep the position
            // and then discarded, and toByteArray writes I1+I2+I3 into this slot.
            if (key.archType > 0) {
                ushort In0 = structure.read_u16_BE();
            }

            // IConf bit 3 adds one byte per current phase. calculatePF and calculateCos decide
            // between the two interpretations using AuxConf bit 1.
            if ((statusS.IConf & 0x08) > 0) {
                PF = new byte[iCount];
                PF = structure.read_ByteArray(iCount).bytes;
            }

            if ((statusS.FrConf & 1) > 0)
                Fr = structure.read_u8();

            if ((statusS.TConf & 1) > 0)
                T = structure.read_u8();

            // PwrConf bit 2 means a single three-phase total stored in P1 (and Pm1). Otherwise the
            // low two bits give the number of phase values.
            if ((statusS.PwrConf & 4) == 4) {
                iCount = 1;
            } else {
                iCount = (byte)(statusS.PwrConf & 0x3);
            }
            // A minus value follows each P when RecordMode bit 7 is clear and PwrConf bit 3 is
            // set. For example, PwrConf 0x0A with RecordMode 0x00 reads P1, Pm1, P2, Pm2.
            bool hasPMinus = (statusS.RecordMode & 0x80) != 0x80 && (statusS.PwrConf & 0x08) == 0x08;

            if (iCount > 0) {
                P1 = structure.read_s32_BE();
                if (hasPMinus) {
                    Pm1 = structure.read_s32_BE();
                }
            }
            if (iCount > 1) {
                P2 = structure.read_s32_BE();
                if (hasPMinus) {
                    Pm2 = structure.read_s32_BE();
                }
            }
            if (iCount > 2) {
                P3 = structure.read_s32_BE();
                if (hasPMinus) {
                    Pm3 = structure.read_s32_BE();
                }
            }

            // THDConf bits 28-29 count the voltage THD phases and bits 30-31 the current THD
            // phases. A value of 2 is widened to 3, so 1 means one phase and 2 or 3 mean three
            // phases.
            byte thdUCount = (byte)((statusS.THDConf & 0x30000000) >> 28);
            byte thdICount = (byte)((statusS.THDConf & 0xC0000000) >> 30);
            if (thdUCount == 2) {
                thdUCount = 3;
            }
            if (thdICount == 2) {
                thdICount = 3;
            }
            uint modeHarmOtherBytes = statusS.THDConf;
            iCount = 0;
            // Sets the number of harmonic bytes per phase. With bit 25 set, the low five bits are
            // the count. Otherwise each of the low 24 bits marks one harmonic, so low bits
            // 0x00000D give 3.
            bool hasModeM = (modeHarmOtherBytes & 0x2000000) > 0;
            if (hasModeM) {
                iCount = (byte)(modeHarmOtherBytes & 0x1F);
            } else {
                for (int i = 0; i < 24; i++)
                    if (((modeHarmOtherBytes & 1 << i) > 0))
                        iCount++;
            }

            // The order is the voltage THD bytes, then one harmonic block per voltage phase, then
            // the same for current. Harmonic blocks are skipped entirely when the count is zero.
            if (thdUCount > 0) {
                ThdU = structure.read_ByteArray(thdUCount).bytes;
            }
            if (iCount > 0) {
                if (thdUCount > 0) {
                    HarU1 = structure.read_ByteArray(iCount).bytes;
                }
                if (thdUCount > 1) {
                    HarU2 = structure.read_ByteArray(iCount).bytes;
                }
                if (thdUCount > 2) {
                    HarU3 = structure.read_ByteArray(iCount).bytes;
                }
            }

            if (thdICount > 0) {
                ThdI = structure.read_ByteArray(thdICount).bytes;
            }
            if (iCount > 0) {
                if (thdICount > 0) {
                    HarI1 = structure.read_ByteArray(iCount).bytes;
                }
                if (thdICount > 1) {
                    HarI2 = structure.read_ByteArray(iCount).bytes;
                }
                if (thdICount > 2) {
                    HarI3 = structure.read_ByteArray(iCount).bytes;
                }
            }

            // The optional trailing 8 bytes are a millisecond timestamp. It replaces any time
            // taken from the header.
            if (structure.bytes.Length == structLength + 8) {
                _key.Time = QUADETORTime.milisecondsToTime(structure.read_u64());
            }
        }

        /// <summary>
        /// Reads the same layout as fromByteArray and also reports through isEMPTY whether every
        /// field holds its "no data" marker.
        /// </summary>
        public void fromByteArrayEmpty(ByteArray structure, out bool isEMPTY) {
            int structLength = statusS.GetArchiveLength(key.archType);
            ByteArray.checkNullAndLength(structure, "SmyzAllActData", structLength, structLength + 8);
            structure.counter = 0;
            // Starts as true, and any value that differs from its marker clears it. Nothing sets
            // it back to true, and the header time does not take part.
            isEMPTY = true;
            if ((statusS.Reserve5 & 1) != 0) {
                _key.Time = QUADETORTime.GetSMYArchiveTime(structure.read_u32_BE());
            }

            byte uCount = (byte)(statusS.UConf & 0x3);
            if (uCount > 0) {
                U1 = ReadU16(structure, ref isEMPTY);
            }
            if (uCount > 1) {
                U2 = ReadU16(structure, ref isEMPTY);
            }
            if (uCount > 2) {
                U3 = ReadU16(structure, ref isEMPTY);
            }

            byte iCount = (byte)(statusS.IConf & 0x7);
            if (iCount > 0) {
                I1 = ReadS16(structure, ref isEMPTY);
            }
            if (iCount > 1) {
                I2 = ReadS16(structure, ref isEMPTY);
            }
            if (iCount > 2) {
                I3 = ReadS16(structure, ref isEMPTY);
            }
            if (key.archType > 0) {
                // This slot is read as signed here but unsigned in fromByteArray. The value only
                // feeds the emptiness test against 0x7FFF.
                short In0 = ReadS16(structure, ref isEMPTY);
            }

            if ((statusS.IConf & 0x08) > 0) {
                PF = new byte[iCount];
                // The power-factor bytes use 0x7F as their empty marker.
                PF = ReadBytes127(structure, iCount, ref isEMPTY);
            }

            if ((statusS.FrConf & 1) > 0) {
                // Frequency and temperature use 0xFF as their empty marker.
                Fr = structure.read_u8();
                if (Fr != 0xFF) {
                    isEMPTY = false;
                }
            }

            if ((statusS.TConf & 1) > 0) {
                T = structure.read_u8();
                if (T != 0xFF) {
                    isEMPTY = false;
                }
            }

            if ((statusS.PwrConf & 4) == 4) {
                iCount = 1;
            } else {
                iCount = (byte)(statusS.PwrConf & 0x3);
            }
            bool hasPMinus = (statusS.RecordMode & 0x80) != 0x80 && (statusS.PwrConf & 0x08) == 0x08;

            if (iCount > 0) {
                P1 = ReadS32(structure, ref isEMPTY);
                if (hasPMinus) {
                    Pm1 = ReadS32(structure, ref isEMPTY);
                }
            }
            if (iCount > 1) {
                P2 = ReadS32(structure, ref isEMPTY);
                if (hasPMinus) {
                    Pm2 = ReadS32(structure, ref isEMPTY);
                }
            }
            if (iCount > 2) {
                P3 = ReadS32(structure, ref isEMPTY);
                if (hasPMinus) {
                    Pm3 = ReadS32(structure, ref isEMPTY);
                }
            }           

            byte thdUCount = (byte)((statusS.THDConf & 0x30000000) >> 28);
            byte thdICount = (byte)((statusS.THDConf & 0xC0000000) >> 30);
            if (thdUCount == 2) {
                thdUCount = 3;
            }
            if (thdICount == 2) {
                thdICount = 3;
            }
            uint modeHarmOtherBytes = statusS.THDConf;
            iCount = 0;
            bool hasModeM = (modeHarmOtherBytes & 0x2000000) > 0;
            if (hasModeM) {
                iCount = (byte)(modeHarmOtherBytes & 0x1F);
            } else {
                for (int i = 0; i < 24; i++)
                    if (((modeHarmOtherBytes & 1 << i) > 0))
                        iCount++;
            }

            if (thdUCount > 0) {
                // THD bytes count as empty when they are 0xFF. Harmonic blocks use the looser test
                // in ReadBytesHarm.
                ThdU = ReadBytes(structure, thdUCount, ref isEMPTY);
            }
            if (iCount > 0) {
                if (thdUCount > 0) {
                    HarU1 = ReadBytesHarm(structure, iCount, ref isEMPTY);
                }
                if (thdUCount > 1) {
                    HarU2 = ReadBytesHarm(structure, iCount, ref isEMPTY);
                }
                if (thdUCount > 2) {
                    HarU3 = ReadBytesHarm(structure, iCount, ref isEMPTY);
                }
            }

            if (thdICount > 0) {
                ThdI = ReadBytes(structure, thdICount, ref isEMPTY);
            }
            if (iCount > 0) {
                if (thdICount > 0) {
                    HarI1 = ReadBytesHarm(structure, iCount, ref isEMPTY);
                }
                if (thdICount > 1) {
                    HarI2 = ReadBytesHarm(structure, iCount, ref isEMPTY);
                }
                if (thdICount > 2) {
                    HarI3 = ReadBytesHarm(structure, iCount, ref isEMPTY);
                }
            }

            if (structure.bytes.Length == structLength + 8) {
                _key.Time = QUADETORTime.milisecondsToTime(structure.read_u64());
            }
        }

        /// <summary>
        /// 0xFFFF marks an unmeasured voltage. Any other value clears the flag.
        /// </summary>
        private ushort ReadU16(ByteArray ba, ref bool isEMPTY) {
            ushort x = ba.read_u16_BE();
            if (x != 0xFFFF) {
                isEMPTY = false;
            }
            return x;
        }

        /// <summary>
        /// 0x7FFF equals Int16.MaxValue, the same value that I1c..I3c turn into NegativeInfinity.
        /// </summary>
        private short ReadS16(ByteArray ba, ref bool isEMPTY) {
            short x = ba.read_s16_BE();
            if (x != 0x7FFF) {
                isEMPTY = false;
            }
            return x;
        }

        /// <summary>
        /// Int32.MaxValue marks an unmeasured power value.
        /// </summary>
        private int ReadS32(ByteArray ba, ref bool isEMPTY) {
            int x = ba.read_s32_BE();
            if (x != Int32.MaxValue) {
                isEMPTY = false;
            }
            return x;
        }

        /// <summary>
        /// Once the flag is already false, the bytes are not scanned again.
        /// </summary>
        private byte[] ReadBytes(ByteArray ba, int len, ref bool isEMPTY) {
            byte[] x = ba.read_Bytes(len);
            if (isEMPTY) {
                foreach (byte b in x) {
                    if (b != 0xFF) {
                        isEMPTY = false;
                        break;
                    }
                }
            }
            return x;
        }

        /// <summary>
        /// Any byte below 0x7F clears the flag. The last byte of each block is not examined, so a
        /// one-byte block never clears it.
        /// </summary>
        private byte[] ReadBytesHarm(ByteArray ba, int len, ref bool isEMPTY) {
            byte[] x = ba.read_Bytes(len);
            if (isEMPTY) {
                for (int i = 0; i < x.Length - 1; i++) {
                    if (x[i] < 0x7F) {
                        isEMPTY = false;
                        break;
                    }
                }
            }
            return x;
        }

        /// <summary>
        /// Every byte must be 0x7F for the flag to stay set.
        /// </summary>
        private byte[] ReadBytes127(ByteArray ba, int len, ref bool isEMPTY) {
            byte[] x = ba.read_Bytes(len);
            if (isEMPTY) {
                foreach (byte b in x) {
                    if (b != 0x7F) {
                        isEMPTY = false;
                        break;
                    }
                }
            }
            return x;
        }

        #region Properties

        /// <summary>
        /// The setter recomputes statusS from the new archType, so assigning key after status also
        /// leaves the object consistent.
        /// </summary>
        [Persistent, Key, QuantityDescript]
        public SmyArchiveDBKey key {
            get => _key;
            set {
                _key = value;
                statusS = key.archType > 0 ? SmyzStatusDB.ProfileStatus : _status;
            }
        }
        public int Pm1 {
            get => _Pm1;
            set {
                _Pm1 = value;
            }
        }
        public int Pm2 {
            get => _Pm2;
            set {
                _Pm2 = value;
            }
        }
        public int Pm3 {
            get => _Pm3;
            set {
                _Pm3 = value;
            }
        }
        /// <summary>
        /// True only for archType 1. Other profile types (archType &gt; 1) return false.
        /// </summary>
        public bool SxM => key.archType == 1;


        /// <summary>
        /// Returns NaN when UConf records fewer phases than this one. Otherwise the value is scaled
        /// by the base calculateU.
        /// </summary>
        [QuantityDescriptAttribute("U1", "V", "U"), ArcConfigAtrAttribute("UConf", 3, 0x0, false)]
        public float U1c => (statusS.UConf & 0x3) > 0 ? base.calculateU(U1) : float.NaN;

        [QuantityDescriptAttribute("U2", "V", "U"), ArcConfigAtrAttribute("UConf", 2)]
        public float U2c => (statusS.UConf & 0x3) > 1 ? base.calculateU(U2) : float.NaN;

        [QuantityDescriptAttribute("U3", "V", "U"), ArcConfigAtrAttribute("UConf", 3)]
        public float U3c => (statusS.UConf & 0x3) > 2 ? base.calculateU(U3) : float.NaN;

        /// <summary>
        /// Int16.MaxValue marks a missing reading and becomes NegativeInfinity. Other values are
        /// made positive, divided by 3200 and multiplied by MTPc, so -6400 with MTPc 1 gives 2.0.
        /// </summary>
        [QuantityDescriptAttribute("I1", "A", "I"), ArcConfigAtrAttribute("IConf", 3, 0x0, false)]
        public float I1c => (statusS.IConf & 0x3) > 0 ? (I1 != Int16.MaxValue ? (I1 < 0 ? -I1 : I1) / 3200f * MTPc : float.NegativeInfinity) : float.NaN;

        [QuantityDescriptAttribute("I2", "A", "I"), ArcConfigAtrAttribute("IConf", 2)]
        public float I2c => (statusS.IConf & 0x3) > 1 ? (I2 != Int16.MaxValue ? (I2 < 0 ? -I2 : I2) / 3200f * MTPc : float.NegativeInfinity) : float.NaN;

        [QuantityDescriptAttribute("I3", "A", "I"), ArcConfigAtrAttribute("IConf", 3)]
        public float I3c => (statusS.IConf & 0x3) > 2 ? (I3 != Int16.MaxValue ? (I3 < 0 ? -I3 : I3) / 3200f * MTPc : float.NegativeInfinity) : float.NaN;

        /// <summary>
        /// A NaN or infinity in any phase carries into the total.
        /// </summary>
        [QuantityDescriptAttribute("∑I", "A", "I"), ArcConfigAtrAttribute("IConf", 3)]
        public float I3Fc => I1c + I2c + I3c;

        /// <summary>
        /// RecordMode bits 6-7 choose the quantity held in the power slots: 0x00 for P, 0x40 for Q
        /// and 0x80 for S. So for one phase, at most one of P1c, Q1c and S1c is not NaN.
        /// </summary>
        [QuantityDescriptAttribute("P1", "W", "P"), ArcConfigAtrAttribute("Config", 0x0100)]
        public float P1c => CalculatePowerByStatusC(P1, Pm1, 0, 1);

        [QuantityDescriptAttribute("P2", "W", "P"), ArcConfigAtrAttribute("Config", 0x0200)]
        public float P2c => CalculatePowerByStatusC(P2, Pm2, 0, 2);

        [QuantityDescriptAttribute("P3", "W", "P"), ArcConfigAtrAttribute("Config", 0x0400)]
        public float P3c => CalculatePowerByStatusC(P3, Pm3, 0, 3);

        /// <summary>
        /// When PwrConf bit 2 is set, the three-phase total is stored in P1 and Pm1. Otherwise the
        /// total is the sum of the per-phase values, which are NaN then.
        /// </summary>
        [QuantityDescriptAttribute("3P", "W", "P"), ArcConfigAtrAttribute("Config", 0x0800)]
        public float P3Fc => (statusS.PwrConf & 0x04) != 0 ? CalculatePowerByStatus3FC(P1, Pm1, 0) : P1c + P2c + P3c;

        [QuantityDescriptAttribute("Q1", "var", "Q"), ArcConfigAtrAttribute("Config", 0x1000)]
        public float Q1c => CalculatePowerByStatusC(P1, Pm1, 0x40, 1);

        [QuantityDescriptAttribute("Q2", "var", "Q"), ArcConfigAtrAttribute("Config", 0x2000)]
        public float Q2c => CalculatePowerByStatusC(P2, Pm2, 0x40, 2);

        [QuantityDescriptAttribute("Q3", "var", "Q"), ArcConfigAtrAttribute("Config", 0x4000)]
        public float Q3c => CalculatePowerByStatusC(P3, Pm3, 0x40, 3);

        [QuantityDescriptAttribute("3Q", "var", "Q"), ArcConfigAtrAttribute("Config", 0x8000)]
        public float Q3Fc => (statusS.PwrConf & 0x04) != 0 ? CalculatePowerByStatus3FC(P1, Pm1, 0x40) : Q1c + Q2c + Q3c;

        /// <summary>
        /// The plus-direction value is P1 alone, without combining it with Pm1.
        /// </summary>
        [QuantityDescriptAttribute("P+1", "W", "P"), ArcConfigAtrAttribute("Config", 0x100000)]
        public float Pp1c => CalculatePowerByStatusPM(P1, 0x0, 1);

        [QuantityDescriptAttribute("P+2", "W", "P"), ArcConfigAtrAttribute("Config", 0x200000)]
        public float Pp2c => CalculatePowerByStatusPM(P2, 0x0, 2);

        [QuantityDescriptAttribute("P+3", "W", "P"), ArcConfigAtrAttribute("Config", 0x400000)]
        public float Pp3c => CalculatePowerByStatusPM(P3, 0x0, 3);

        [QuantityDescriptAttribute("3P+", "W", "P"), ArcConfigAtrAttribute("Config", 0x800000)]
        public float Pp3Fc => (statusS.PwrConf & 0x04) != 0 ? CalculatePowerByStatus3FPM(P1, 0x0) : Pp1c + Pp2c + Pp3c;

        [QuantityDescriptAttribute("Q+1", "var", "Q"), ArcConfigAtrAttribute("Config", 0x1000000)]
        public float Qp1c => CalculatePowerByStatusPM(P1, 0x40, 1);

        [QuantityDescriptAttribute("Q+2", "var", "Q"), ArcConfigAtrAttribute("Config", 0x2000000)]
        public float Qp2c => CalculatePowerByStatusPM(P2, 0x40, 2);

        [QuantityDescriptAttribute("Q+3", "var", "Q"), ArcConfigAtrAttribute("Config", 0x4000000)]
        public float Qp3c => CalculatePowerByStatusPM(P3, 0x40, 3);

        [QuantityDescriptAttribute("3Q+", "var", "Q"), ArcConfigAtrAttribute("Config", 0x8000000)]
        public float Qp3Fc => (statusS.PwrConf & 0x04) != 0 ? CalculatePowerByStatus3FPM(P1, 0x40) : Qp1c + Qp2c + Qp3c;

        /// <summary>
        /// Apparent power has no minus-direction value and uses the plain status check.
        /// </summary>
        [QuantityDescriptAttribute("S1", "VA", "S"), ArcConfigAtrAttribute("Config", 0x10000)]
        public float S1c => CalculatePowerByStatus(P1, 0x80, 1);

        [QuantityDescriptAttribute("S2", "VA", "S"), ArcConfigAtrAttribute("Config", 0x20000)]
        public float S2c => CalculatePowerByStatus(P2, 0x80, 2);

        [QuantityDescriptAttribute("S3", "VA", "S"), ArcConfigAtrAttribute("Config", 0x40000)]
        public float S3c => CalculatePowerByStatus(P3, 0x80, 3);

        [QuantityDescriptAttribute("3S", "VA", "S"), ArcConfigAtrAttribute("Config", 0x80000)]
        public float S3Fc => (statusS.PwrConf & 0x04) != 0 ? CalculatePowerByStatus3F(P1, 0x80) : S1c + S2c + S3c;

        /// <summary>
        /// The stored minus value is negated before scaling.
        /// </summary>
        [QuantityDescriptAttribute("P-1", "W", "P"), ArcConfigAtrAttribute("Config", 0x100000)]
        public float Pm1c => CalculatePowerByStatusPM(-Pm1, 0x0, 1);

        [QuantityDescriptAttribute("P-2", "W", "P"), ArcConfigAtrAttribute("Config", 0x200000)]
        public float Pm2c => CalculatePowerByStatusPM(-Pm2, 0x0, 2);

        [QuantityDescriptAttribute("P-3", "W", "P"), ArcConfigAtrAttribute("Config", 0x400000)]
        public float Pm3c => CalculatePowerByStatusPM(-Pm3, 0x0, 3);

        [QuantityDescriptAttribute("3P-", "W", "P"), ArcConfigAtrAttribute("Config", 0x800000)]
        public float Pm3Fc => (statusS.PwrConf & 0x04) != 0 ? CalculatePowerByStatus3FPM(-Pm1, 0x0) : Pm1c + Pm2c + Pm3c;

        [QuantityDescriptAttribute("Q-1", "var", "Q"), ArcConfigAtrAttribute("Config", 0x1000000)]
        public float Qm1c => CalculatePowerByStatusPM(-Pm1, 0x40, 1);

        [QuantityDescriptAttribute("Q-2", "var", "Q"), ArcConfigAtrAttribute("Config", 0x2000000)]
        public float Qm2c => CalculatePowerByStatusPM(-Pm2, 0x40, 2);

        [QuantityDescriptAttribute("Q-3", "var", "Q"), ArcConfigAtrAttribute("Config", 0x4000000)]
        public float Qm3c => CalculatePowerByStatusPM(-Pm3, 0x40, 3);

        [QuantityDescriptAttribute("3Q-", "var", "Q"), ArcConfigAtrAttribute("Config", 0x8000000)]
        public float Qm3Fc => (statusS.PwrConf & 0x04) != 0 ? CalculatePowerByStatus3FPM(-Pm1, 0x40) : Qm1c + Qm2c + Qm3c;

        /// <summary>
        /// Returns NaN unless AuxConf bit 1 is clear.
        /// </summary>
        [QuantityDescriptAttribute("PF1", "(PF)", "PF"), ArcConfigAtrAttribute("Config", 0x1)]
        public float PF1c => calculatePF(0);

        [QuantityDescriptAttribute("PF2", "(PF)", "PF"), ArcConfigAtrAttribute("Config", 0x2)]
        public float PF2c => calculatePF(1);

        [QuantityDescriptAttribute("PF3", "(PF)", "PF"), ArcConfigAtrAttribute("Config", 0x4)]
        public float PF3c => calculatePF(2);

        /// <summary>
        /// Reads the same bytes as PF1c but needs AuxConf bit 1 set, so only one of the pair
        /// returns data.
        /// </summary>
        [QuantityDescriptAttribute("Cos1", "(COS)", "Cos"), ArcConfigAtrAttribute("Config", 0x8)]
        public CosVal Cos1c => calculateCos(0);

        [QuantityDescriptAttribute("Cos2", "(COS)", "Cos"), ArcConfigAtrAttribute("Config", 0x10)]
        public CosVal Cos2c => calculateCos(1);

        [QuantityDescriptAttribute("Cos3", "(COS)", "Cos"), ArcConfigAtrAttribute("Config", 0x20)]
        public CosVal Cos3c => calculateCos(2);

        /// <summary>
        /// Frc and Tc return NaN when FrConf or TConf bit 0 is clear. Otherwise the raw byte goes
        /// through the base conversion.
        /// </summary>
        [QuantityDescriptAttribute("f", "Hz", "")]
        [ArcConfigAtrAttribute("FrConf", 0x1)]
        public float Frc => (statusS.FrConf & 0x1) > 0 ? calculateFr(base.Fr) : float.NaN;

        [QuantityDescriptAttribute("Temp", "°C", "")]
        [ArcConfigAtrAttribute("TConf", 0x1)]
        public float Tc => (statusS.TConf & 0x1) > 0 ? calculateTc(base.T) : float.NaN;

        /// <summary>
        /// Needs the PF array to hold this index, IConf bit 3 set and AuxConf bit 1 clear.
        /// </summary>
        private float calculatePF(int index) {
            if (base.PF != null && base.PF.Length > index && (statusS.IConf & 0x08) > 0 && (statusS.AuxConf & 0x02) == 0) {
                return base.calculatePF(base.PF[index]);
            }
            return float.NaN;
        }

        /// <summary>
        /// When the bytes are not cos values, the result is a CosVal whose Val is NaN.
        /// </summary>
        private CosVal calculateCos(int index) {
            if (base.PF != null && base.PF.Length > index && (statusS.IConf & 0x08) > 0 && (statusS.AuxConf & 0x02) > 0) {
                return new CosVal(base.PF[index]);
            }
            return new CosVal() { Val = float.NaN };
        }

        /// <summary>
        /// Returns NaN for a three-phase-only setup (PwrConf &amp; 7 of 4 or more), for a phase
        /// above the configured count, or for a quantity type that does not match. With PwrConf 2,
        /// phases 1 and 2 pass and phase 3 returns NaN.
        /// </summary>
        private float CalculatePowerByStatus(int value, byte powerType, byte phase) {
            int pConf = statusS.PwrConf & 0x7;
            if (pConf >= 4 || pConf < phase || (statusS.RecordMode & 0xC0) != powerType) {
                return float.NaN;
            }
            return base.calculatePower(value);
        }
        private float CalculatePowerByStatus3F(int value, byte powerType) {
            if ((statusS.PwrConf & 0x04) <= 0 || (statusS.RecordMode & 0xC0) != powerType) {
                return float.NaN;
            }
            return base.calculatePower(value);
        }

        /// <summary>
        /// Uses the same checks as CalculatePowerByStatus. When PwrConf bit 3 is set, the
        /// two-argument calculatePower combines the value with its minus counterpart.
        /// </summary>
        private float CalculatePowerByStatusC(int value, int ValueMinus, byte powerType, byte phase) {
            int pConf = statusS.PwrConf & 0x7;
            if ((statusS.PwrConf & 0x08) == 0) {
                if (pConf >= 4 || pConf < phase || (statusS.RecordMode & 0xC0) != powerType) {
                    return float.NaN;
                }
                return base.calculatePower(value);
            } else {
                if (pConf >= 4 || pConf < phase || (statusS.RecordMode & 0xC0) != powerType) {
                    return float.NaN;
                }
                return base.calculatePower(value, ValueMinus);
            }
        }

        /// <summary>
        /// Needs PwrConf bit 2, and uses the two-argument calculatePower when bit 3 is also set.
        /// </summary>
        private float CalculatePowerByStatus3FC(int value, int ValueMinus, byte powerType) {
            int pConf = statusS.PwrConf;
            if ((pConf & 0x08) == 0) {
                if ((pConf & 0x04) <= 0 || (statusS.RecordMode & 0xC0) != powerType) {
                    return float.NaN;
                }
                return base.calculatePower(value);
            } else {
                if ((pConf & 0x04) <= 0 || (statusS.RecordMode & 0xC0) != powerType) {
                    return float.NaN;
                }
                return base.calculatePower(value, ValueMinus);
            }
        }

        /// <summary>
        /// Needs PwrConf bit 3 set, bit 2 clear and a phase count of at least phase. PwrConf 0x0A
        /// gives pConf 10 and 10-8 = 2, so phases 1 and 2 pass. PwrConf 0x02 gives -6, so every
        /// phase returns NaN.
        /// </summary>
        private float CalculatePowerByStatusPM(int value, byte powerType, byte phase) {
            int pConf = statusS.PwrConf & 0xF;
            if (pConf >= 12 || (pConf - 8) < phase || (statusS.RecordMode & 0xC0) != powerType) {
                return float.NaN;
            }
            return base.calculatePower(value);
        }

        /// <summary>
        /// The three-phase plus and minus values require PwrConf bits 2 and 3 both set.
        /// </summary>
        private float CalculatePowerByStatus3FPM(int value, byte powerType) {
            if ((statusS.PwrConf & 0xC) != 0xC || (statusS.RecordMode & 0xC0) != powerType) {
                return float.NaN;
            }
            return base.calculatePower(value);
        }

        /// <summary>
        /// index is the harmonic order from 2 to 25 and phase is 0 to 2. Any value outside these
        /// ranges, or a phase with no data, returns NaN.
        /// </summary>
        public float GetHarm(bool U, byte phase, byte index) {
            if (index < 2 || index > 25) {
                return float.NaN;
            }
            byte[] thdBytes = null;
            switch (phase) {
                case 0:
                    thdBytes = U ? HarU1 : HarI1;
                    break;
                case 1:
                    thdBytes = U ? HarU2 : HarI2;
                    break;
                case 2:
                    thdBytes = U ? HarU3 : HarI3;
                    break;
                default:
                    return float.NaN;
            }
            if (thdBytes == null) {
                return float.NaN;
            }

            uint modeHarmOtherBytes = statusS.THDConf;
            // A clear bit 25 selects the bitmask layout, where bit n stands for harmonic order
            // n+2.
            bool hasModeM = (modeHarmOtherBytes & 0x02000000) == 0;
            int harmIndex = index - 2;
            if (hasModeM) {
                // The byte position is the number of set bits below the harmonic's own bit. With
                // bits 0, 2 and 3 set, order 5 uses bit 3 and reads thdBytes[2].
                if (((modeHarmOtherBytes & (1 << harmIndex)) == 0)) {
                    return float.NaN;
                }
                int start = 0;
                for (int i = 0; i < harmIndex; i++)
                    if (((modeHarmOtherBytes & 1 << i) != 0))
                        start++;
                if (start < thdBytes.Length) {
                    return QUADETORConvert.calculateHarm(thdBytes[start]);
                }
                return float.NaN;
            }
            // Otherwise the byte is taken from the harmonic's own position.
            if (harmIndex < thdBytes.Length) {
                return QUADETORConvert.calculateHarm(thdBytes[harmIndex]);
            }
            return float.NaN;
        }

        /// <summary>
        /// The table is rebuilt on read whenever harmchanged is set, and HarmI shares the same
        /// rebuild.
        /// </summary>
        [QuantityDescript("U", "%(Harm)", "Harmonics", "Uh")]
        public float[][] HarmU {
            get {
                if (harmchanged) {
                    SetHarm();
                }
                return _HarmU;
            }
        }

        [QuantityDescript("I", "%(Harm)", "Harmonics", "Ih")]
        public float[][] HarmI {
            get {
                if (harmchanged) {
                    SetHarm();
                }
                return _HarmI;
            }
        }

        /// <summary>
        /// Fills both caches from the raw harmonic blocks, using the same THDConf decoding as the
        /// parser.
        /// </summary>
        public void SetHarm() {
            if (statusS == null) {
                return;
            }
            // The flag is cleared only after the null check. With statusS null, the flag stays set
            // and the previous arrays are returned.
            harmchanged = false;
            uint modeHarmOtherBytes = statusS.THDConf;
            bool hasModeM = (modeHarmOtherBytes & 0x02000000) == 0;
            int thdUCount = (byte)(modeHarmOtherBytes >> 28 & 0x03);
            if (thdUCount == 2) {
                thdUCount = 3;
            }
            int thdICount = (byte)(modeHarmOtherBytes >> 30 & 0x03);
            if (thdICount == 2) {
                thdICount = 3;
            }
            _HarmU = new float[3][];
            _HarmI = new float[3][];
            byte[][] HarU = new byte[3][] { HarU1, HarU2, HarU3 };
            byte[][] HarI = new byte[3][] { HarI1, HarI2, HarI3 };

            int i;
            int start = 0;
            // In the bitmask layout, each configured phase gets 25 slots, and slot n+1 holds
            // harmonic order n+2.
            if (hasModeM) {
                for (i = 0; i < thdUCount; i++) {
                    _HarmU[i] = new float[25];
                    _HarmU[i][0] = 100;
                }
                for (i = 0; i < thdICount; i++) {
                    _HarmI[i] = new float[25];
                    _HarmI[i][0] = 100;
                }

                // Harmonics whose bit is clear get NaN without consuming a byte. start advances
                // only for set bits, so it tracks the position within the packed block.
                for (i = 0; i < 24; i++) {
                    if (((modeHarmOtherBytes & (1 << i)) == 0)) {
                        for (int p = 0; p < thdUCount; p++) {
                            _HarmU[p][i + 1] = float.NaN;
                        }

                        for (int p = 0; p < thdICount; p++) {
                            _HarmI[p][i + 1] = float.NaN;
                        }
                        continue;
                    }

                    for (int p = 0; p < thdUCount; p++) {
                        if (HarU[p] == null || start >= HarU[p].Length) {
                            _HarmU[p][i + 1] = float.NaN;
                        } else {
                            _HarmU[p][i + 1] = QUADETORConvert.calculateHarm(HarU[p][start]);
                        }
                    }

                    for (int p = 0; p < thdICount; p++) {
                        if (HarI[p] == null || start >= HarI[p].Length) {
                            _HarmI[p][i + 1] = float.NaN;
                        } else {
                            _HarmI[p][i + 1] = QUADETORConvert.calculateHarm(HarI[p][start]);
                        }
                    }
                    start++;

                }
            } else {
                // In the count layout, the first stop harmonics are stored in sequence. A phase
                // without data stays null instead of being filled with NaN.
                int stop = (int)modeHarmOtherBytes & 0x1F;
                for (i = 0; i < thdUCount; i++) {
                    if (HarU[i] == null) {
                        _HarmU[i] = null;
                    } else {
                        _HarmU[i] = new float[stop + 1];
                        _HarmU[i][0] = 100;
                        for (int j = 0; j < stop; j++) {
                            if (j < HarU[i].Length) {
                                _HarmU[i][j + 1] = QUADETORConvert.calculateHarm(HarU[i][j]);
                            } else {
                                _HarmU[i][j + 1] = float.NaN;
                            }
                        }
                    }
                }
                for (i = 0; i < thdICount; i++) {
                    if (HarI[i] == null) {
                        _HarmI[i] = null;
                    } else {
                        _HarmI[i] = new float[stop + 1];
                        _HarmI[i][0] = 100;
                        for (int j = 0; j < stop; j++) {
                            if (j < HarI[i].Length) {
                                _HarmI[i][j + 1] = QUADETORConvert.calculateHarm(HarI[i][j]);
                            } else {
                                _HarmI[i][j + 1] = float.NaN;
                            }
                        }
                    }
                }
            }



        }

        /// <summary>
        /// Scales U by 1/sqrt(Thd² + 100²). With U 230, Thd 0 gives 2.3 and Thd 100 gives about
        /// 1.63. When QUADETORConvert.IsNaNorInfinity reports either input, the result is
        /// NegativeInfinity.
        /// </summary>
        private float H1Perc(float U, float Thd) {
            if (QUADETORConvert.IsNaNorInfinity(U) || QUADETORConvert.IsNaNorInfinity(Thd)) {
                return float.NegativeInfinity;
            }
            return U / (float)Math.Sqrt(Thd * Thd + 10000);
        }

        /// <summary>
        /// Returns one value per phase. A phase that is not recorded has a NaN reading and so
        /// yields NegativeInfinity.
        /// </summary>
        public float[] GetHarm1PercU() {
            return new float[] { H1Perc(U1c, ThdU1c), H1Perc(U2c, ThdU2c), H1Perc(U3c, ThdU3c) };
        }
        public float[] GetHarm1PercI() {
            return new float[] { H1Perc(I1c, ThdI1c), H1Perc(I2c, ThdI2c), H1Perc(I3c, ThdI3c) };
        }

        /// <summary>
        /// Hides the base config and stores it in the inherited confN, returning null when confN is
        /// not an SmyzConfigDB.
        /// </summary>
        public new SmyzConfigDB config {
            get => confN as SmyzConfigDB;
            set => confN = value;
        }
        /// <summary>
        /// Profile archives ignore the given value for statusS but still keep it in _status, which
        /// is what GetRecordPeriod reads.
        /// </summary>
        public SmyzStatusDB status {
            get => _status;
            set {
                _status = value;
                statusS = key.archType > 0 ? SmyzStatusDB.ProfileStatus : value;
            }
        }

        /// <summary>
        /// Builds a new SMYConfigs on every read. Setting null is ignored, and config is assigned
        /// before status.
        /// </summary>
        [NonPersistent]
        public SMYConfigs conf {
            get => new SMYConfigs(config, status);
            set {
                if (value != null) {
                    config = value.config;
                    status = value.status;
                }
            }
        }

        /// <summary>
        /// Writes the fields in the same order and under the same status checks as fromByteArray.
        /// The trailing timestamp is written only by the extended overload.
        /// </summary>
        public override ByteArray toByteArray() {
            ByteArray res = new ByteArray(statusS.GetArchiveLength(key.archType));

            res.counter = 0;
            if ((statusS.Reserve5 & 1) != 0) {
                res.append_u32_BE(QUADETORTime.GetSMYArchiveTime(_key.Time));
            }

            byte uCount = (byte)(statusS.UConf & 0x3);
            if (uCount > 0) {
                res.append_u16_BE(U1);
            }
            if (uCount > 1) {
                res.append_u16_BE(U2);
            }
            if (uCount > 2) {
                res.append_u16_BE(U3);
            }

            byte iCount = (byte)(statusS.IConf & 0x7);
            if (iCount > 0) {
                res.append_u16_BE((ushort)I1);
            }
            if (iCount > 1) {
                res.append_u16_BE((ushort)I2);
            }
            if (iCount > 2) {
                res.append_u16_BE((ushort)I3);
            }
            // Fills the extra profile slot with the sum of the three raw currents.
            if (key.archType > 0) {
                res.append_u16_BE((ushort)(I1 + I2 + I3));
            }

            if ((statusS.IConf & 0x08) > 0) {
                res.append_ByteArray(PF);
            }

            if ((statusS.FrConf & 1) > 0)
                res.append_u8(Fr);

            if ((statusS.TConf & 1) > 0)
                res.append_u8(T);

            if ((statusS.PwrConf & 4) == 4) {
                iCount = 1;
            } else {
                iCount = (byte)(statusS.PwrConf & 0x3);
            }
            bool hasPMinus = (statusS.RecordMode & 0x80) != 0x80 && (statusS.PwrConf & 0x08) == 0x08;

            if (iCount > 0) {
                res.append_s32_BE(P1);
                if (hasPMinus) {
                    res.append_s32_BE(Pm1);
                }
            }
            if (iCount > 1) {
                res.append_s32_BE(P2);
                if (hasPMinus) {
                    res.append_s32_BE(Pm2);
                }
            }
            if (iCount > 2) {
                res.append_s32_BE(P3);
                if (hasPMinus) {
                    res.append_s32_BE(Pm3);
                }
            }

            byte thdUCount = (byte)((statusS.THDConf & 0x30000000) >> 28);
            byte thdICount = (byte)((statusS.THDConf & 0xC0000000) >> 30);
            if (thdUCount == 2) {
                thdUCount = 3;
            }
            if (thdICount == 2) {
                thdICount = 3;
            }
            uint modeHarmOtherBytes = statusS.THDConf;
            iCount = 0;
            bool hasModeM = (modeHarmOtherBytes & 0x2000000) > 0;
            if (hasModeM) {
                iCount = (byte)(modeHarmOtherBytes & 0x1F);
            } else {
                for (int i = 0; i < 24; i++)
                    if (((modeHarmOtherBytes & 1 << i) > 0))
                        iCount++;
            }


            // The THD and harmonic blocks follow the parse order: voltage first, then current.
            res.append_ByteArray(ThdU);
            if (thdUCount > 0) {
                res.append_ByteArray(HarU1);
            }
            if (thdUCount > 1) {
                res.append_ByteArray(HarU2);
            }
            if (thdUCount > 2) {
                res.append_ByteArray(HarU3);
            }
            res.append_ByteArray(ThdI);
            if (thdICount > 0) {
                res.append_ByteArray(HarI1);
            }
            if (thdICount > 1) {
                res.append_ByteArray(HarI2);
            }
            if (thdICount > 2) {
                res.append_ByteArray(HarI3);
            }

            return res;
        }

        /// <summary>
        /// With extended, an 8-byte millisecond timestamp is appended, which gives the structLength
        /// + 8 form that fromByteArray accepts.
        /// </summary>
        public override ByteArray toByteArray(bool extended) {
            if (extended) {
                ByteArray res = new ByteArray(8);
                res.append_u64(QUADETORTime.timeToMiliseconds(_key.Time));
                return toByteArray() + res;
            } else {
                return toByteArray();
            }
        }
        #endregion
    }
}
