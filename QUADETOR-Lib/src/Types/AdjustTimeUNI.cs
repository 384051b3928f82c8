/*
 * Describes a time-adjust command. toByteArray writes the 16-bit code and then timeUTC, both
 * big-endian. The same command number 18 is reported for reading and writing, and HasPin returns
 * true.
 */
using DevExpress.Xpo;
using QUADETOR.Structures;

namespace QUADETOR.Types
{
    [NonPersistent]
    public class AdjustTimeUNI : CMstructure
    {
        public ushort code;
        /// <summary>
        /// Defaults to the UTC clock at the moment the object is built, so a new command carries
        /// the current time unless it is overwritten.
        /// </summary>
        public System.DateTime timeUTC=System.DateTime.UtcNow;

        public AdjustTimeUNI()
        {
        }

        public AdjustTimeUNI(Session session)
            : base(session)
        {
        }

        public AdjustTimeUNI(ByteArray ba)
        {
            fromByteArray(ba);
        }

        public override void fromByteArray(ByteArray ba)
        {
        }

        public override ByteArray toByteArray()
        {
            ByteArray ba = new ByteArray(10);
            ba.append_u16_BE(code);
            ba.append_DateTime_BE(timeUTC);
            return ba;
        }

        public override byte GetCMD()
        {
            return 18;
        }

        public override byte SetCMD()
        {
            return 18;
        }

        public override bool HasPin()
        {
            return true;
        }
    }
}
