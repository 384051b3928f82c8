using DevExpress.Xpo;

namespace QUADETOR.Structures.Comar
{
    /// <summary>
    /// Output configuration block of the SMC/Comar devices, kept as the device sends it.
    /// </summary>
    [NonPersistent]
    public class SMCoutput : QuadetorStructure
    {
        public ByteArray data;

        public SMCoutput() { }
        public SMCoutput(ByteArray structure) { fromByteArray(structure); }

        public override void fromByteArray(ByteArray structure)
        {
            data = structure;
        }

        public override ByteArray toByteArray()
        {
            return data;
        }
    }
}
