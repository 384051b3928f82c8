using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using log4net.Appender;
using log4net.Layout;
using log4net;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using QUADETOR.Structures.SML_M_N;

namespace ENVIS.Model{
    public class SmlmnConfigDB : SmlmnConfig{
        private int _Id;
        public SmlmnConfigDB(Session session) : base(session){}

        public SmlmnConfigDB(ByteArray structure, Session session) : base(structure, session){}

        [Key(true)]
        public int Id { get{return _Id; }set{ _Id = value; } }
    }
}
