using DevExpress.Xpo;

namespace QUADETOR.Structures.Comar
{
    /// <summary>
    /// Configuration block of the SMC/Comar devices, kept as the device sends it; Notebook is its
    /// measurement-name text.
    /// </summary>
    [NonPersistent]
    public class SMCconfig : CMstructure
    {
        public byte[] Notebook = new byte[0];
        public ByteArray data;

        public SMCconfig() { }
        public SMCconfig(Session session) : base(session) { }
        public SMCconfig(ByteArray structure) { fromByteArray(structure); }

        public override void fromByteArray(ByteArray structure)
        {
            data = structure;
        }

        public override ByteArray toByteArray()
        {
            return data;
        }

        public override byte GetCMD()
        {
            return 0x4E;
        }

        public override byte SetCMD()
        {
            return 0x4F;
        }

        public override bool HasPin()
        {
            return true;
        }
    }
}
