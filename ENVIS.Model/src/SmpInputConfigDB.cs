using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace ENVIS.Model
{
    /// <summary>
    /// Database-mapped input configuration; it adds only the key and the mapper constructors.
    /// </summary>
    public class SmpInputConfigDB : SmpInputConfig
    {
        private int _Id;
        [Key(true)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        public SmpInputConfigDB() : base(Session.DefaultSession)
        { }

        public SmpInputConfigDB(Session session) : base(session)
        { }

        /// <summary>
        /// Builds from a raw block; the output configuration uses this constructor with a 16-byte
        /// slice.
        /// </summary>
        public SmpInputConfigDB(ByteArray structure, Session session) : base(structure, session)
        { }

    }
}
