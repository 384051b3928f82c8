/*
 * Persists an SMC configuration under a database-generated integer Id, built empty for XPO or
 * parsed from a ByteArray, and defines a non-persistent SMCActDataDB variant that only forwards
 * its constructor.
 */
using DevExpress.Xpo;

using QUADETOR.Structures;
using QUADETOR.Structures.Comar;

namespace ENVIS.Model
{
    public class SMCConfigDB : SMCconfig
    {
        private int _Id;
        [Key(true)]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }


        public SMCConfigDB(DevExpress.Xpo.Session session) : base(session) { }
        public SMCConfigDB(ByteArray data, DevExpress.Xpo.Session session)
            : base(session)
        {
            fromByteArray(data);
        }
    }

    /// <summary>
    /// NonPersistent keeps instances of this subclass out of the database.
    /// </summary>
    [NonPersistent()]
    public class SMCActDataDB_NP : SMCActDataDB
    {
        public SMCActDataDB_NP(ByteArray structure, SmpMeasNameDB record, SMCConfigDB config, DevExpress.Xpo.Session session)
            : base(structure, record, config, session)
        { }
    }
}
