/*
 * Marks SmyzArchiveDataDB as NonPersistent for XPO and passes every constructor argument straight
 * to the base constructor.
 */
using QUADETOR.Structures;
using DevExpress.Xpo;

namespace ENVIS.Model
{
    [NonPersistent]
    public class SmyzArchiveDataDB_NP : SmyzArchiveDataDB
    {
        public SmyzArchiveDataDB_NP(ByteArray structure, byte archType, SMYConfigs conf, SmpMeasNameDB measName, Session session) : base(structure, archType, conf, measName, session) { }
    }
}
