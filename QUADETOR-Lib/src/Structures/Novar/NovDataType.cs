/*
 * Parses and rebuilds a fixed 41-byte measurement record. Change-notifying properties are filled
 * in the same order that toByteArray writes them back. The 16-bit values use read_u16 and
 * append_u16 rather than the big-endian helpers used by the NovConfig record. Several of those
 * values are stored in int or char properties, so writing narrows them back to the wire widths.
 * The only constructor parses a buffer immediately.
 */
using System.Xml.Serialization;
using DevExpress.Xpo;
using Lib.Dt.Enums;
using Lib.Functions;

namespace QUADETOR.Structures.Novar
{
    public class NovDataType : QuadetorStructure
    {
        #region "Variables"
        private byte _Fr;
        private ushort _I;
        private ushort _I50;
        private int _Ir;
        private int _Ii;
        private int _Fi;
        private char _Kos;
        private byte[] _THD;
        /// <summary>
        /// This is a 2 by 9 grid filled row by row: bytes 14 to 22 are row 0 and bytes 23 to 31 are
        /// row 1.
        /// </summary>
        private byte[,] _Har;
        private ushort _U;
        private ushort _U50;
        private byte _CHL;
        private int _DeltaIi;
        private char _T;
        private byte _Input;
        #endregion

        #region "Construktor"
        public NovDataType(ByteArray structure)
        {
            fromByteArray(structure);
        }
        #endregion

        #region "Implementováno"
        public override void fromByteArray(ByteArray structure)
        {
            // Only an exact 41-byte buffer is accepted, and the counter is reset so reading starts
            // at offset 0.
            ByteArray.checkNullAndLength(structure, "NovDataType", 41);
            structure.counter = 0;
            Fr = structure.read_u8();
            I = structure.read_u16();
            I50 = structure.read_u16();
            // Ir, Ii, Fi and DeltaIi are int properties filled from unsigned 16-bit reads, so
            // parsed values lie in 0 to 65535.
            Ir = structure.read_u16();
            Ii = structure.read_u16();
            Fi = structure.read_u16();
            // Kos and T each come from a single byte widened to char.
            Kos = (char)structure.read_u8();
            THD = new byte[2];
            // THD takes offsets 12 and 13. The read result replaces the array allocated just
            // before.
            THD = structure.read_ByteArray(2).bytes;
            Har = new byte[2, 9];
            for (int i = 0; i < 2; i++)
                for (int j = 0; j < 9; j++)
                    Har[i, j] = structure.read_u8();
            U = structure.read_u16();
            U50 = structure.read_u16();
            CHL = structure.read_u8();
            DeltaIi = structure.read_u16();
            T = (char)structure.read_u8();
            Input = structure.read_u8();
        }
        #endregion

        #region "Samotné implementace"
        public byte Fr
        {
            get {return _Fr;}
            set{SetPropertyValue("Fr", ref _Fr, value);}
        }

        public ushort I
        {
            get {return _I;}
            set{SetPropertyValue("I", ref _I, value);}
        }

        public ushort I50
        {
            get {return _I50;}
            set{SetPropertyValue("I50", ref _I50, value);}
        }

        public int Ir
        {
            get {return _Ir;}
            set{SetPropertyValue("Ir", ref _Ir, value);}
        }

        public int Ii
        {
            get {return _Ii;}
            set{SetPropertyValue("Ii", ref _Ii, value);}
        }

        public int Fi
        {
            get {return _Fi;}
            set{SetPropertyValue("Fi", ref _Fi, value);}
        }

        public char Kos
        {
            get {return _Kos;}
            set{SetPropertyValue("Kos", ref _Kos, value);}
        }

        public byte[] THD
        {
            get {return _THD;}
            set{SetPropertyValue("THD", ref _THD, value);}
        }

        public byte[,] Har
        {
            get {return _Har;}
            set{SetPropertyValue("Har", ref _Har, value);}
        }

        public ushort U
        {
            get {return _U;}
            set{SetPropertyValue("U", ref _U, value);}
        }

        public ushort U50
        {
            get {return _U50;}
            set{SetPropertyValue("U50", ref _U50, value);}
        }

        public byte CHL
        {
            get {return _CHL;}
            set{SetPropertyValue("CHL", ref _CHL, value);}
        }

        public int DeltaIi
        {
            get {return _DeltaIi;}
            set{SetPropertyValue("DeltaIi", ref _DeltaIi, value);}
        }

        public char T
        {
            get {return _T;}
            set{SetPropertyValue("T", ref _T, value);}
        }

        public byte Input
        {
            get {return _Input;}
            set{SetPropertyValue("Input", ref _Input, value);}
        }
        #endregion

        #region "Samotne implementace"

        public override ByteArray toByteArray()
        {
            ByteArray dat = new ByteArray(41);
            dat.counter = 0;
            dat.append_u8(Fr);
            dat.append_u16(I);
            dat.append_u16(I50);
            // The ushort cast keeps the low 16 bits. For example, Ir = -1 is written as 0xFFFF and
            // reads back as 65535, and 70000 is written as 4464.
            dat.append_u16((ushort)Ir);
            dat.append_u16((ushort)Ii);
            dat.append_u16((ushort)Fi);
            // The byte cast keeps only the low eight bits of the char.
            dat.append_u8((byte)Kos);
            // THD must stay two bytes long, or the record no longer totals 41 bytes.
            dat.append_ByteArray(THD);
            for (int i = 0; i < 2; i++)
                for (int j = 0; j < 9; j++)
                    dat.append_u8(Har[i, j]);
            dat.append_u16(U);
            dat.append_u16(U50);
            dat.append_u8(CHL);
            dat.append_u16((ushort)DeltaIi);
            dat.append_u8((byte)T);
            dat.append_u8(Input);

            return dat;
        }
        #endregion
    }
}
