/*
 * Decodes and encodes a fixed 369-byte big-endian record of meter counters, timestamps and maximum
 * average power values. fromByteArray checks the length, resets the read position and fills every
 * property in one fixed order. toByteArray appends the same fields in the same order, so a record
 * that is read and then written back keeps its layout. Each setter goes through the inherited
 * SetPropertyValue. The counter arrays and PavgMax stay null until fromByteArray or a setter
 * supplies them, and toByteArray indexes into all of them, so they must be set before writing.
 */
using System;
using QUADETOR.Lib;
using DevExpress.Xpo;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Current energy counters and maximum average power values read from a block of 369 bytes.
    /// </summary>
    [NonPersistent]
    public class SmpJaltaroActData : QuadetorStructure
    {
        private byte _recordAddress;
        /// <summary>
        /// Four 16-bit words read right after the address byte, filling bytes 1..8 in the order
        /// MTN, MTNN, MTP, MTPN.
        /// </summary>
        private UInt16 _MTN, _MTNN, _MTP, _MTPN;
        /// <summary>
        /// Counter arrays of three unsigned 32-bit values each. On the wire they follow the MT
        /// words in exactly this declaration order, starting at byte 9.
        /// </summary>
        private UInt32[] _I, _E, _L, _C, _IT, _ET, _LT, _CT;
        /// <summary>
        /// Eight more arrays of the same shape follow the first eight, so LM_I starts at byte 9 + 8
        /// * 12 = 105 and LM_CT ends at byte 201.
        /// </summary>
        private UInt32[] _LM_I, _LM_E, _LM_L, _LM_C, _LM_IT, _LM_ET, _LM_LT, _LM_CT;
        /// <summary>
        /// Both are stored as 8-byte millisecond counts and converted by QUADETORTime. Time sits at
        /// bytes 201..208 and TimeClearJaltaro at 209..216.
        /// </summary>
        private DateTime _Time, _TimeClearJaltaro;

        /// <summary>
        /// Built as 4 rows of 3 entries by fromByteArray; toByteArray reads .value and .Time of
        /// every entry.
        /// </summary>
        private FloatMaxValueTime[][] _PavgMax = null;
        private DateTime _TimeClearPavgMax;

        /// <summary>
        /// With this constructor the arrays stay null, so toByteArray can only run after
        /// fromByteArray or the array setters have supplied every array.
        /// </summary>
        public SmpJaltaroActData()
        {
        }
        
        
        /// <summary>
        /// The base is bound to the session before parsing, so the setters called from
        /// fromByteArray run on an object already tied to that session.
        /// </summary>
        public SmpJaltaroActData(ByteArray structure, Session session)
            : base(session)
        {
            fromByteArray(structure);
        }

        /// <summary>
        /// Same parse without a session; the parameterless base constructor runs implicitly.
        /// </summary>
        public SmpJaltaroActData(ByteArray structure)
        {
            fromByteArray(structure);
        }

        /// <summary>
        /// structure do not have defined underlying type and size range since it's plafform dependend
        /// (size depends on compiler dependend alignment)
        /// in contrast functions fromByteStructure functions in platform dependent segement can be written
        /// with underlaying address translations etc code is readable very efficent and it's translator work,
        /// but use ByteArray to perform it
        /// It's possible pack ByteArray strcuture to write all structure directly to device memory or to file
        /// </summary>
        /// <param name="structure">the data where the structure begins</param>
        public override void fromByteArray(ByteArray structure)
        {
            // 1 byte recordAddress + 4 * 2 bytes MT* words + 16 arrays * 3 * 4 bytes counters =
            // 201 bytes. Adding 2 timestamps * 8 = 217, then 12 PavgMax pairs * (4 + 8) = 361,
            // then the final timestamp * 8 = 369.
            ByteArray.checkNullAndLength(structure, "SmpJaltaroActData", 369);

            // Reading always starts at offset 0 whatever a previous reader left in the counter, so
            // the record must begin at the start of the ByteArray.
            structure.counter = 0;
            recordAddress = structure.read_u8();
            MTN = structure.read_u16_BE();
            MTNN = structure.read_u16_BE();
            MTP = structure.read_u16_BE();
            MTPN = structure.read_u16_BE();
            // Each counter array is allocated fresh, so arrays held from an earlier read are never
            // reused.
            I = new uint[3];
            I[0] = structure.read_u32_BE();
            I[1] = structure.read_u32_BE();
            I[2] = structure.read_u32_BE();
            E = new uint[3];
            E[0] = structure.read_u32_BE();
            E[1] = structure.read_u32_BE();
            E[2] = structure.read_u32_BE();
            L = new uint[3];
            L[0] = structure.read_u32_BE();
            L[1] = structure.read_u32_BE();
            L[2] = structure.read_u32_BE();
            C = new uint[3];
            C[0] = structure.read_u32_BE();
            C[1] = structure.read_u32_BE();
            C[2] = structure.read_u32_BE();
            IT = new uint[3];
            IT[0] = structure.read_u32_BE();
            IT[1] = structure.read_u32_BE();
            IT[2] = structure.read_u32_BE();
            ET = new uint[3];
            ET[0] = structure.read_u32_BE();
            ET[1] = structure.read_u32_BE();
            ET[2] = structure.read_u32_BE();
            LT = new uint[3];
            LT[0] = structure.read_u32_BE();
            LT[1] = structure.read_u32_BE();
            LT[2] = structure.read_u32_BE();
            CT = new uint[3];
            CT[0] = structure.read_u32_BE();
            CT[1] = structure.read_u32_BE();
            CT[2] = structure.read_u32_BE();
            // The LM_ group starts at byte 105, directly after CT, which ends at byte 104.
            LM_I = new uint[3];
            LM_I[0] = structure.read_u32_BE();
            LM_I[1] = structure.read_u32_BE();
            LM_I[2] = structure.read_u32_BE();
            LM_E = new uint[3];
            LM_E[0] = structure.read_u32_BE();
            LM_E[1] = structure.read_u32_BE();
            LM_E[2] = structure.read_u32_BE();
            LM_L = new uint[3];
            LM_L[0] = structure.read_u32_BE();
            LM_L[1] = structure.read_u32_BE();
            LM_L[2] = structure.read_u32_BE();
            LM_C = new uint[3];
            LM_C[0] = structure.read_u32_BE();
            LM_C[1] = structure.read_u32_BE();
            LM_C[2] = structure.read_u32_BE();
            LM_IT = new uint[3];
            LM_IT[0] = structure.read_u32_BE();
            LM_IT[1] = structure.read_u32_BE();
            LM_IT[2] = structure.read_u32_BE();
            LM_ET = new uint[3];
            LM_ET[0] = structure.read_u32_BE();
            LM_ET[1] = structure.read_u32_BE();
            LM_ET[2] = structure.read_u32_BE();
            LM_LT = new uint[3];
            LM_LT[0] = structure.read_u32_BE();
            LM_LT[1] = structure.read_u32_BE();
            LM_LT[2] = structure.read_u32_BE();
            LM_CT = new uint[3];
            LM_CT[0] = structure.read_u32_BE();
            LM_CT[1] = structure.read_u32_BE();
            LM_CT[2] = structure.read_u32_BE();
            // Time is read from byte 201, right after the last LM_CT value.
            Time = QUADETORTime.milisecondsToTime(structure.read_u64_BE());
            TimeClearJaltaro = QUADETORTime.milisecondsToTime(structure.read_u64_BE());

            // PavgMax has 4 rows of 3 entries. Each entry is a big-endian float value followed by
            // its 8-byte millisecond time, and the entries are read row by row.
            PavgMax = new FloatMaxValueTime[4][];

            // Every row is allocated before any entry is read, so the filling loop can index
            // PavgMax[p][u] directly.
            for (int p = 0; p < 4; p++)
            {
                PavgMax[p] = new FloatMaxValueTime[3];
            }

            for (int p = 0; p < 4; p++)
            {
                for (int u = 0; u < 3; u++)
                {
                    // Entry [p][u] starts at 217 + (p * 3 + u) * 12, so [1][2] starts at 217 + 5 *
                    // 12 = 277. C# evaluates the arguments left to right, which keeps the float
                    // read ahead of its timestamp as the layout requires.
                    PavgMax[p][u] = new FloatMaxValueTime(structure.read_float_BE(), 
                        QUADETORTime.milisecondsToTime(structure.read_u64_BE()));
                }
            }

            // This final 8-byte timestamp ends at byte 369, the full checked length.
            TimeClearPavgMax = QUADETORTime.milisecondsToTime(structure.read_u64_BE());  

        }

        public byte recordAddress
        {
            get { return _recordAddress; }
            // The change goes through SetPropertyValue, as it does for every property of this
            // class.
            set
            {
                SetPropertyValue<byte>("recordAddress", ref _recordAddress, value);
            }
        }

        public UInt16 MTN
        {
            get { return _MTN; }
            set
            {
                SetPropertyValue<ushort>("MTN", ref _MTN, value);
            }
        }

        public UInt16 MTNN
        {
            get { return _MTNN; }
            set
            {
                SetPropertyValue<ushort>("MTNN", ref _MTNN, value);
            }
        }

        public UInt16 MTP
        {
            get { return _MTP; }
            set
            {
                SetPropertyValue<ushort>("MTP", ref _MTP, value);
            }
        }

        public UInt16 MTPN
        {
            get { return _MTPN; }
            set
            {
                SetPropertyValue<ushort>("MTPN", ref _MTPN, value);
            }
        }

        /// <summary>
        /// These counter arrays are null until fromByteArray or a setter assigns them, and
        /// toByteArray indexes 0..2 of each.
        /// </summary>
        public UInt32[] I
        {
            // The setter makes no length check. toByteArray reads indexes 0..2, so an array with
            // fewer than 3 elements makes it throw IndexOutOfRangeException.
            get { return _I; }
            set
            {
                SetPropertyValue<uint[]>("I", ref _I, value);
            }
        }

        /// <summary>
        /// Like I, this array and each one below has no length check, and toByteArray needs at
        /// least 3 elements in it.
        /// </summary>
        public UInt32[] E
        {
            get { return _E; }
            set
            {
                SetPropertyValue<uint[]>("E", ref _E, value);
            }
        }

        public UInt32[] L
        {
            get { return _L; }
            set
            {
                SetPropertyValue<uint[]>("L", ref _L, value);
            }
        }

        public UInt32[] C
        {
            get { return _C; }
            set
            {
                SetPropertyValue<uint[]>("C", ref _C, value);
            }
        }

        public UInt32[] IT
        {
            get { return _IT; }
            set
            {
                SetPropertyValue<uint[]>("IT", ref _IT, value);
            }
        }

        public UInt32[] ET
        {
            get { return _ET; }
            set
            {
                SetPropertyValue<uint[]>("ET", ref _ET, value);
            }
        }

        public UInt32[] LT
        {
            get { return _LT; }
            set
            {
                SetPropertyValue<uint[]>("LT", ref _LT, value);
            }
        }

        public UInt32[] CT
        {
            get { return _CT; }
            set
            {
                SetPropertyValue<uint[]>("CT", ref _CT, value);
            }
        }

        /// <summary>
        /// The LM_ arrays have the same shape and rules as the first eight and are written right
        /// after CT.
        /// </summary>
        public UInt32[] LM_I
        {
            get { return _LM_I; }
            set
            {
                SetPropertyValue<uint[]>("LM_I", ref _LM_I, value);
            }
        }

        public UInt32[] LM_E
        {
            get { return _LM_E; }
            set
            {
                SetPropertyValue<uint[]>("LM_E", ref _LM_E, value);
            }
        }

        public UInt32[] LM_L
        {
            get { return _LM_L; }
            set
            {
                SetPropertyValue<uint[]>("LM_L", ref _LM_L, value);
            }
        }

        public UInt32[] LM_C
        {
            get { return _LM_C; }
            set
            {
                SetPropertyValue<uint[]>("LM_C", ref _LM_C, value);
            }
        }

        public UInt32[] LM_IT
        {
            get { return _LM_IT; }
            set
            {
                SetPropertyValue<uint[]>("LM_IT", ref _LM_IT, value);
            }
        }

        public UInt32[] LM_ET
        {
            get { return _LM_ET; }
            set
            {
                SetPropertyValue<uint[]>("LM_ET", ref _LM_ET, value);
            }
        }

        public UInt32[] LM_LT
        {
            get { return _LM_LT; }
            set
            {
                SetPropertyValue<uint[]>("LM_LT", ref _LM_LT, value);
            }
        }

        public UInt32[] LM_CT
        {
            get { return _LM_CT; }
            set
            {
                SetPropertyValue<uint[]>("LM_CT", ref _LM_CT, value);
            }
        }
        /// <summary>
        /// fromByteArray sets this from an 8-byte millisecond count, and toByteArray converts it
        /// back with timeToMiliseconds.
        /// </summary>
        public DateTime Time
        {
            get { return _Time; }
            set
            {
                SetPropertyValue<DateTime>("Time", ref _Time, value);
            }
        }

        public DateTime TimeClearJaltaro
        {
            get { return _TimeClearJaltaro; }
            set
            {
                SetPropertyValue<DateTime>("TimeClearJaltaro", ref _TimeClearJaltaro, value);
            }
        }


        /// <summary>
        /// value and time utc
        /// </summary>
        public FloatMaxValueTime[][] PavgMax
        {
            // The getter returns the stored array itself, so changing an entry through it changes
            // what toByteArray writes.
            get { return _PavgMax; }
            set
            {
                // A replacement array needs 4 rows of at least 3 non-null entries each, because
                // toByteArray walks all 12 of them.
                SetPropertyValue<FloatMaxValueTime[][]>("PavgMax", ref _PavgMax, value);
            }
        }

        public DateTime TimeClearPavgMax
        {
            get { return _TimeClearPavgMax; }
            set
            {
                SetPropertyValue<DateTime>("TimeClearPavgMax", ref _TimeClearPavgMax, value);
            }
        }

        /// <summary>
        /// The write order follows the read order, from recordAddress through the counters, the
        /// two leading timestamps and the PavgMax entries, to the PavgMax clear time (369 bytes).
        /// </summary>
        public override ByteArray toByteArray()
        {
            // The 369 passed here matches the length that fromByteArray checks. The appends below
            // must keep the exact read order for a round trip to give back the same bytes.
            ByteArray data = new ByteArray(369);
            // Byte 0, followed by the four MT words as 16-bit big-endian values in bytes 1..8.
            data.append_u8(recordAddress);
            data.append_u16_BE(MTN);
            data.append_u16_BE(MTNN);
            data.append_u16_BE(MTP);
            data.append_u16_BE(MTPN);
            data.append_u32_BE(I[0]);
            data.append_u32_BE(I[1]);
            data.append_u32_BE(I[2]);
            data.append_u32_BE(E[0]);
            data.append_u32_BE(E[1]);
            data.append_u32_BE(E[2]);
            data.append_u32_BE(L[0]);
            data.append_u32_BE(L[1]);
            data.append_u32_BE(L[2]);
            data.append_u32_BE(C[0]);
            data.append_u32_BE(C[1]);
            data.append_u32_BE(C[2]);
            data.append_u32_BE(IT[0]);
            data.append_u32_BE(IT[1]);
            data.append_u32_BE(IT[2]);
            data.append_u32_BE(ET[0]);
            data.append_u32_BE(ET[1]);
            data.append_u32_BE(ET[2]);
            data.append_u32_BE(LT[0]);
            data.append_u32_BE(LT[1]);
            data.append_u32_BE(LT[2]);
            data.append_u32_BE(CT[0]);
            data.append_u32_BE(CT[1]);
            data.append_u32_BE(CT[2]);
            data.append_u32_BE(LM_I[0]);
            data.append_u32_BE(LM_I[1]);
            data.append_u32_BE(LM_I[2]);
            data.append_u32_BE(LM_E[0]);
            data.append_u32_BE(LM_E[1]);
            data.append_u32_BE(LM_E[2]);
            data.append_u32_BE(LM_L[0]);
            data.append_u32_BE(LM_L[1]);
            data.append_u32_BE(LM_L[2]);
            data.append_u32_BE(LM_C[0]);
            data.append_u32_BE(LM_C[1]);
            data.append_u32_BE(LM_C[2]);
            data.append_u32_BE(LM_IT[0]);
            data.append_u32_BE(LM_IT[1]);
            data.append_u32_BE(LM_IT[2]);
            data.append_u32_BE(LM_ET[0]);
            data.append_u32_BE(LM_ET[1]);
            data.append_u32_BE(LM_ET[2]);
            data.append_u32_BE(LM_LT[0]);
            data.append_u32_BE(LM_LT[1]);
            data.append_u32_BE(LM_LT[2]);
            data.append_u32_BE(LM_CT[0]);
            data.append_u32_BE(LM_CT[1]);
            data.append_u32_BE(LM_CT[2]);
            // Both timestamps become 8-byte millisecond counts again, at bytes 201..216.
            data.append_u64_BE(QUADETORTime.timeToMiliseconds(Time));
            data.append_u64_BE(QUADETORTime.timeToMiliseconds(TimeClearJaltaro));
            // Rows are walked in the same row-major order as the read. Each entry writes its float
            // value and then its time, 12 bytes per entry and 144 in all.
            for (int p = 0; p < 4; p++)
            {
                for (int u = 0; u < 3; u++)
                {
                    data.append_float_BE(PavgMax[p][u].value);
                    data.append_u64_BE(QUADETORTime.timeToMiliseconds(PavgMax[p][u].Time));
                }
            }
            // The final 8 bytes, 361..368, bring the total to the 369 bytes fromByteArray expects.
            data.append_u64_BE(QUADETORTime.timeToMiliseconds(TimeClearPavgMax));
            return data;
        }
    }
}
