/*
 * Pairs a configuration block with a status block as one 80-byte record, parsed from and written
 * back to a byte array in the same order.
 */
using DevExpress.Xpo;
using QUADETOR.Structures;

namespace ENVIS.Model
{
    /// <summary>
    /// Describes the RTU-configuration on adapter-level
    /// </summary>
    [NonPersistent]
    public class SMYConfigs : QuadetorStructure
    {
        /// <summary>
        /// The record size is 28 config bytes plus 52 status bytes.
        /// </summary>
        public const int Length = 80;
        public SmyzConfigDB config;
        public SmyzStatusDB status;

        public SMYConfigs(SmyzConfigDB config, SmyzStatusDB status) : base(config.Session)
        {
            this.config = config;
            this.status = status;
        }
        public SMYConfigs(ByteArray ba, Session session) : base(session)
        {
            fromByteArray(ba);
        }
        public SMYConfigs(Session session) : base(session) { }

        public override void fromByteArray(ByteArray structure)
        {
            // Resetting the read position makes parsing start at the first byte of the array,
            // whatever was read from it before.
            structure.counter = 0;
            config = new SmyzConfigDB(structure.read_ByteArray(28), Session);
            status = new SmyzStatusDB(structure.read_ByteArray(52), Session);
        }

        public override ByteArray toByteArray()
        {
            // Config bytes come first, matching the order in which fromByteArray reads them.
            return config.toByteArray() + status.toByteArray();
        }

        public static bool operator ==(SMYConfigs a, SMYConfigs b)
        {
            if (a is null || b is null)
            {
                // Two nulls are equal, and a null never equals a non-null instance.
                return a is null && b is null;
            }
            // Instances are equal only when they share the same config and status objects; equal
            // contents alone are not enough.
            return ReferenceEquals(a.status, b.status) && ReferenceEquals(a.config, b.config);
        }

        public static bool operator !=(SMYConfigs a, SMYConfigs b)
        {
            return !(a == b);
        }        
    }
}
