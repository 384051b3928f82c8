using DevExpress.Xpo;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using System.Xml.Serialization;

namespace ENVIS.Model
{
    /// <summary>
    /// Device configuration stored with a database-generated integer key.
    /// </summary>
    public class SmpConfigDB : SmpConfig
    {
        private int _Id;

        [Key(true)]
        public int Id { get => _Id; set => _Id = value; }

        public SmpConfigDB(ByteArray structure, Session session) : base(structure, session)
        {
        }

        public SmpConfigDB(Session session) : base(session)
        {
        }

        public SmpConfigDB() : base(Session.DefaultSession)
        {
        }
    }
}
