/*
 * Archive record type marked NonPersistent, so XPO does not store it; both constructors turn off
 * loading from the database, one through the base flag.
 */
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace ENVIS.Model
{
    [NonPersistent]
    public class SmpArchiveMainDB_NP : SmpArchiveMainDB
    {
        public SmpArchiveMainDB_NP(ByteArray data, SmpConfigsDB configs, Session session,  SmpMeasNameDB measName, ClassInfos clasInfo)
            : base(data,configs,session,measName, clasInfo, false)
        {
            
		}

        public SmpArchiveMainDB_NP(Session session) : base(session) 
        {
			loadFromDB = false;
		}

    }
}
