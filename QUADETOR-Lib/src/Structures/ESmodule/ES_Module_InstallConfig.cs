using DevExpress.Xpo;

namespace QUADETOR.Structures.ESmodule
{
    /// <summary>
    /// Install configuration of an ES (Ethernet) module, kept as the module sends it.
    /// </summary>
    [NonPersistent]
    public class ES_Module_InstallConfig : QuadetorStructure
    {
        public ByteArray data;

        public ES_Module_InstallConfig() { }
        public ES_Module_InstallConfig(ByteArray structure) { fromByteArray(structure); }

        public override void fromByteArray(ByteArray structure) { data = structure; }
        public override ByteArray toByteArray() { return data; }
    }
}
