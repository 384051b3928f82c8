using DevExpress.Xpo;

namespace ENVIS.App
{
    public class TESTStruktur : XPLiteObject
    {
        private int _Id;
        [Persistent] public TestStruct Prop1;
        /// <summary>
        /// Prop1 is a struct field, so it is set directly on the field here, without property
        /// change tracking.
        /// </summary>
        public TESTStruktur(Session session) : base(session) { Prop1.D1 = 60000; Prop1.D2 = 200; }
        [Key(true)]
        public int Id { get { return _Id; } set { SetPropertyValue<int>("Id", ref _Id, value); } }
    }
}
