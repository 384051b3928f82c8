using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace ENVIS.Model
{
    /// <summary>
    /// Database-mapped form of a single output, stored in the Vystup slots of the output
    /// configuration.
    /// </summary>
    public class SmpOutputConfigVystupDB:SmpOutputConfigVystup
    {
        private int _Id;
        [Key(true)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        /// <summary>
        /// Parses one 11-byte output slice taken from the output block.
        /// </summary>
        public SmpOutputConfigVystupDB(ByteArray structure, Session session) : base(structure, session)
        { }
        public SmpOutputConfigVystupDB(Session session) : base(session)
        { }

        public SmpOutputConfigVystupDB() : base(Session.DefaultSession)
        { }
    }
}
