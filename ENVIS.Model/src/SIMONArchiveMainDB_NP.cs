/*
 * A non-persistent subclass of SIMONArchiveMainDB whose constructors pass fixed flags to the base
 * constructor.
 */
using DevExpress.Xpo;
using QUADETOR.Serialization;
using QuadetorModels;
using CalcSIMON;
using QUADETOR.Structures;
using QUADETOR.Types;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using QUADETOR.Securety;

 namespace ENVIS.Model
{
    [NonPersistent]
    public class SIMONArchiveMainDB_NP : SIMONArchiveMainDB
    {
        public SIMONArchiveMainDB_NP(ByteArray data, SmpConfigsDB configs, Session session, SmpMeasNameDB measName, ClassInfos clasInfo, bool[] isSet)
            : base(data, configs, session, measName, clasInfo, false, isSet, true)
        {
        }
        public SIMONArchiveMainDB_NP(Session session)
            : base(session)
        {
            // Set after the base constructor runs, so it overrides any value that constructor gave
            // loadFromDB.
            this.loadFromDB = false;
        }
    }
}
