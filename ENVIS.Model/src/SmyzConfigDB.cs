using QUADETOR.Structures.SMY_Z;
using DevExpress.Xpo;
using QUADETOR.Structures;

namespace ENVIS.Model
{
    public class SmyzConfigDB : SmyzConfig
    {
        private int _key;

        public SmyzConfigDB(ByteArray structure, Session session) : base(structure, session) { }
        public SmyzConfigDB(Session session) : base(session) { }

        [Key(true)]
        public int key
        {
            get => _key;
            set => _key = value;
        }

        /// <summary>
        /// Evaluated left to right in float, e.g. NomPwr 6900 and NomU 230 give 6900 / 3 / 230 =
        /// 10.
        /// </summary>
        public float nomI => NomPwr / 3 / NomU;
    }
}
