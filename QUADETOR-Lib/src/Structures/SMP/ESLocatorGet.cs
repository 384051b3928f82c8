/*
 * Parses a reply made of a row count, two status bytes and a table whose rows are one byte
 * followed by 32 one-byte cells, and builds a seven-byte request from four command fields; GetCMD
 * and SetCMD supply the codes 73 and 255.
 */
using System;

namespace QUADETOR.Structures.SMP
{
    [DevExpress.Xpo.NonPersistentAttribute]
    public class ESLocatorGet : QUADETOR.Structures.CMstructure
    {
        public ESLocatorGet() { }
        public ESLocatorGet(DevExpress.Xpo.Session session) : base(session) { }

        public ESLocatorGet(ByteArray ba)
        {
            fromByteArray(ba);
        }
        /// <summary>
        /// Reads from the buffer's current position in the order cntU, State, Step, then cntU rows
        /// of 33 bytes, so cntU = 2 needs 3 + 2 × 33 = 69 bytes. Any exception during reading is
        /// swallowed, and fields read before it keep their new values.
        /// </summary>
        public override void fromByteArray(ByteArray ba)
        {
            try
            {
                cntU = ba.read_u8();
                State = ba.read_u8();
                Step = ba.read_u8();
                // The arrays are created while null; TableI and Table are created again whenever
                // cntU differs from their row count. Otherwise later replies reuse them.
                if(TableI == null || TableI.Length != cntU)
                {
                    TableI = new int[cntU];
                }
                if (Table == null || Table.GetLength(0) != cntU)
                {
                    Table = new int[cntU, 32];
                }
                if (Device == null)
                {
                    Device = new string[cntU, 32];
                }
                if (Ident == null)
                {
                    Ident = new SmpIdentify[cntU, 32];
                }
                for (int i = 0; i < cntU; i++ )
                {
                    TableI[i] = ba.read_u8();
                    for (int j = 0; j < 32; j++)
                    {
                        Table[i, j] = ba.read_u8();
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Cmd, Start and Stop are each cast to one byte and Speed follows as four big-endian
        /// bytes, which is exactly the seven bytes reserved.
        /// </summary>
        public override ByteArray toByteArray()
        {
            ByteArray ba;
            ba = new ByteArray(7);
            ba.append_u8((byte)Cmd);
            ba.append_u8((byte)Start);
            ba.append_u8((byte)Stop);
            ba.append_u32_BE((uint)Speed);
            return ba;
        }
        public override byte GetCMD()
        {
            return 73;
        }

        public override byte SetCMD()
        {
            return 255;
        }
        public override bool HasPin()
        {
            return false;
        }

        public int Cmd;
        public int Start;
        public int Stop;
        public int Speed;

        public int cntU;
        public int State;
        public int Step;

        public int[] TableI;
        public int[,] Table;

        public string[,] Device; 
        public SmpIdentify[,] Ident;
    }
}
