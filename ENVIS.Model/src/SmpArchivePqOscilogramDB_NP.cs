/*
 * Builds an oscilogram from a byte array like its base, but is marked NonPersistent so XPO keeps
 * no storage for it.
 */
using DevExpress.Xpo;
using QUADETOR.Structures;

namespace ENVIS.Model
{
    [NonPersistent]
    public class SmpArchivePqOscilogramDB_NP : SmpArchivePqOscilogramDB
    {
        public SmpArchivePqOscilogramDB_NP(QUADETOR.Structures.ByteArray structure, Session session, SmpMeasNameDB measName, SmpConfigsDB config)
            : base(structure, session, measName, config)
        {
        }
    }    
}
