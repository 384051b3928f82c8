/*
 * NonPersistent variant of SmyzJaltaroActDataDB that only forwards the import constructor's
 * arguments to its base.
 */
using QUADETOR.Structures;
using DevExpress.Xpo;

namespace ENVIS.Model
{
    [NonPersistent]
    public class SmyzJaltaroActDataDB_NP : SmyzJaltaroActDataDB
    {
        public SmyzJaltaroActDataDB_NP(ByteArray structure, SMYConfigs conf, SmpMeasNameDB measName, Session session) : base(structure, conf, measName, session) { }
    }
}
