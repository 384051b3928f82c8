using DevExpress.Xpo;
using System;

namespace ENVIS.Model
{
    public class FSTable : XPLiteObject
    {
        [Key(true)]
        public int key;

        [DbType("VARBINARY(MAX) FILESTREAM")]
        public byte[] Data;

        Guid streamId;

        [DbType("uniqueidentifier ROWGUIDCOL UNIQUE NOT")]
        public Guid StreamId { get => streamId; set => SetPropertyValue("StreamId", ref streamId, value); }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // Set on the field directly, so each newly constructed row gets its own GUID.
            streamId = Guid.NewGuid();
        }

        public FSTable(Session s) : base(s) { }

    }

    public class BATable : XPLiteObject
    {
        [Key(true)]
        public int key;

        public byte[] Data;

        public BATable(Session s) : base (s) { }
    }
}
