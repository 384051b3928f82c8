using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace ENVIS.Model
{
    /// <summary>
    /// Database-mapped form of a single output event, stored in the Udalost grid of the output
    /// configuration.
    /// </summary>
    public class SmpOutputConfigUdalostDB:SmpOutputConfigUdalost
    {
        private int _Id;
        [Key(true)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        /// <summary>
        /// Parses one 15-byte event slice taken from the output block.
        /// </summary>
        public SmpOutputConfigUdalostDB(ByteArray structure, Session session) : base(structure, session)
        { }

        public SmpOutputConfigUdalostDB(Session session) : base(session)
        { }

        public SmpOutputConfigUdalostDB() : base(Session.DefaultSession)
        { }
    }
}
