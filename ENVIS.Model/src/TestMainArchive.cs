/*
 * A persistent record that keeps a measurement's raw bytes, keyed by measurement name and time,
 * with its configuration alongside.
 */
using DevExpress.Xpo;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace ENVIS.Model
{
    /// <summary>
    /// Trida je vyuzivana jak jako persistent, tak jako cast struktury dat pro cteni z CSV v nearchivaci 
    /// </summary>
    public class TestMainArchive : XPLiteObject
    {
        SmpConfigsDB _conf;
        SmpArchiveDBKey _key;
        public SmpConfigsDB conf { get { return _conf; } set { _conf = value; } }
        [Key, Persistent] 
        public SmpArchiveDBKey key { get { return _key; } set { SetPropertyValue("key", ref _key, value); } }
        public byte[] byteArray;

        public TestMainArchive(Session session) : base(session) { }
        /// <summary>
        /// Skips byte 0, reads a big-endian millisecond time into the key, and keeps everything
        /// after those 9 bytes as byteArray; for example, a 100-byte buffer leaves 91 bytes.
        /// </summary>
        public TestMainArchive(ByteArray ba, Session session, SmpConfigsDB conf, SmpMeasNameDB measName) : this(session)
        {
            this.conf = conf;
            _key.measName = measName;
            ba.counter = 1;            
            _key.Time = QUADETORTime.milisecondsToTime(ba.read_u64_BE());
            byteArray = ba.read_ByteArray((ushort)(ba.bytes.Length - 9)).bytes;
        }
    }
}
