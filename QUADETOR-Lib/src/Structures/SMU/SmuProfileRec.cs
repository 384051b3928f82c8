using System;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMU
{
    public class SmuProfileRec : QuadetorStructure
    {
        private DateTime _Time;
        /// <summary>
        /// _U and _I are int arrays although the wire holds 16-bit values; the widening on read and
        /// the cast on write bridge the difference.
        /// </summary>
        private int[] _U;
        private int[] _I;
        private float[] _P;
        private float[] _Q;
        private float[] _S;
        private byte _PFLCount;
        private byte _MinCycleDuration;

        public SmuProfileRec(ByteArray structure)
        {
            fromByteArray(structure);
        }

        #region implementace abstraktnich metod
        public override void fromByteArray(ByteArray structure)
        {
            ByteArray.checkNullAndLength(structure, "SmuProfileRec", 54);

            structure.counter = 0;

            // Offsets are time 0–3, U 4–9, I 10–15, P 16–27, Q 28–39, S 40–51, PFLCount 52 and
            // MinCycleDurtation 53, giving 4 + 6 + 6 + 36 + 2 = 54.
            Time = QUADETORTime.packedTimeToDateTime(structure.read_ByteArray(4).bytes, 0);
            U = new int[3];
            U[0] = structure.read_u16();
            U[1] = structure.read_u16();
            U[2] = structure.read_u16();
            I = new int[3];
            I[0] = structure.read_u16();
            I[1] = structure.read_u16();
            I[2] = structure.read_u16();
            P = new float[3];
            P[0] = structure.read_float();
            P[1] = structure.read_float();
            P[2] = structure.read_float();
            Q = new float[3];
            Q[0] = structure.read_float();
            Q[1] = structure.read_float();
            Q[2] = structure.read_float();
            S = new float[3];
            S[0] = structure.read_float();
            S[1] = structure.read_float();
            S[2] = structure.read_float();
            PFLCount = structure.read_u8();
            MinCycleDurtation = structure.read_u8();
        }
        #endregion

        public DateTime Time
        {
            get { return _Time; }
            set { _Time = value; }
        }
        public int[] U
        {
            get { return _U; }
            set { _U = value; }
        }
        public int[] I
        {
            get { return _I; }
            set { _I = value; }
        }
        public float[] P
        {
            get { return _P; }
            set { _P = value; }
        }
        public float[] Q
        {
            get { return _Q; }
            set { _Q = value; }
        }
        public float[] S
        {
            get { return _S; }
            set { _S = value; }
        }
        public byte PFLCount
        {
            get { return _PFLCount; }
            set { _PFLCount = value; }
        }
        public byte MinCycleDurtation
        {
            get { return _MinCycleDuration; }
            set { _MinCycleDuration = value; }
        }

        #region implementace abstraktnich metod
        public override ByteArray toByteArray()
        {
            ByteArray structure = new ByteArray(54);

            structure.counter = 0;
            // The time is written at offset 0, where fromByteArray reads four bytes.
            structure.append_ByteArray(QUADETORTime.dateTimeToPackedTime(Time, false));
            // The casts keep the low 16 bits in an unchecked context, so a U value of 65536 is
            // written as 0 and -1 as 65535. Each array needs at least three elements.
            structure.append_u16((UInt16)U[0]);
            structure.append_u16((UInt16)U[1]);
            structure.append_u16((UInt16)U[2]);
            structure.append_u16((UInt16)I[0]);
            structure.append_u16((UInt16)I[1]);
            structure.append_u16((UInt16)I[2]);
            structure.append_float(P[0]);
            structure.append_float(P[1]);
            structure.append_float(P[2]);
            structure.append_float(Q[0]);
            structure.append_float(Q[1]);
            structure.append_float(Q[2]);
            structure.append_float(S[0]);
            structure.append_float(S[1]);
            structure.append_float(S[2]);
            structure.append_u8(PFLCount);
            structure.append_u8(MinCycleDurtation);

            return structure;
        }
        #endregion
    }
}
