/*
 * Builds a fixed six-byte payload with no fields of its own. Parsing ignores its input, and
 * serialization always emits the same three-byte group twice. It returns 0xFF and 0x31 as its
 * command codes and false from HasPin. The XPO NonPersistent attribute keeps the class out of
 * database mapping.
 */
using DevExpress.Xpo;
using Lib.Dt.Enums;
using Lib.Functions;

namespace QUADETOR.Structures.Novar
{
    [NonPersistent]
    public class NovClearOutCNT : CMstructure
    {
        public NovClearOutCNT()
        {
        }

        public NovClearOutCNT(Session session) : base(session)
        {
        }

        public NovClearOutCNT(ByteArray structure, Session session) : base(session)
        {
            fromByteArray(structure);
        }

        public NovClearOutCNT(ByteArray structure)
        {
            fromByteArray(structure);
        }

        public override void fromByteArray(ByteArray structure)
        {
        }

        public override ByteArray toByteArray()
        {
            // The buffer holds exactly six bytes and is filled from offset 0. Since nothing is
            // parsed, every instance serializes to the same bytes whatever it was built from.
            ByteArray retVal = new ByteArray(6);
            retVal.counter = 0;
            retVal.append_u8(0x00);
            retVal.append_u8(0x3F);
            retVal.append_u8(0xFF);
            retVal.append_u8(0x00);
            retVal.append_u8(0x3F);
            retVal.append_u8(0xFF);

            return retVal;
        }

        public override byte GetCMD()
        {
            return 0xFF;// 255;
        }

        public override byte SetCMD()
        {
            return 0x31; //49;
        }

        public override bool HasPin()
        {
            return false;
        }
    }
}
