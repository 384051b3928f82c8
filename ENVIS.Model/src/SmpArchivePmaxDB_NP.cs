/*
 * Declares a variant of SmpArchivePmaxDB built from the same structure, measurement name and
 * configuration, but marked NonPersistent so XPO does not store it.
 */
namespace ENVIS.Model {
    using QUADETOR.Structures;
    using DevExpress.Xpo;
    using QUADETOR.Structures.SMP;
    using QUADETOR.Types;
    using static QUADETOR.Structures.KWZ.UniversalElmeterData;

    [NonPersistent]
    public class SmpArchivePmaxDB_NP : SmpArchivePmaxDB {
        public SmpArchivePmaxDB_NP(ByteArray structure, Session session, SmpMeasNameDB measName, SmpConfigsDB config) : base(structure, session, measName, config) { }
    }
}
