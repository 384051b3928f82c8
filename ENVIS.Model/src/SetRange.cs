/*
 * Holds a non-persistent set number together with an integer From–To range, all filled by the
 * constructor.
 */
namespace ENVIS.Model {
    using DevExpress.Xpo;
    using QUADETOR.Structures;
    [NonPersistent]
    public class SetRange {
        public int From;
        public int To;
        public byte Set;
        public SetRange(byte set, int From, int To) {
            this.Set = set;
            this.From = From;
            this.To = To;
        }
    }
}
