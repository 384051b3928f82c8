/*
 * Builds a request for an archive record at a given time and parses the reply. The request holds a
 * one-byte archive number followed by the time; the reply holds a signed big-endian record index
 * followed by a time.
 */
using System;
using DevExpress.Xpo;

using QUADETOR;
using QUADETOR.Types;
using QUADETOR.Communication;

namespace QUADETOR.Structures.SMP
{
    [NonPersistent]
    public class SmpGetRecByTime : QuadetorStructure
    {
        public int arch;
        public Int32 cur;
        public DateTime time;
        public SmpGetRecByTime(ByteArray ba)
        {
            this.fromByteArray(ba);
        }
        public SmpGetRecByTime(int arch,DateTime t)
        {
            this.arch = arch;
            this.time = t;
        }

        public override void fromByteArray(ByteArray ba)
        {
            // An empty reply throws instead of reading past the end.
            if (ba.bytes.Length==0)
                throw new InvalidStructureException(ClassInfo.FullName,ba);

            cur = ba.read_s32_BE();
            time = ba.read_DateTime_BE();
        }

        public override ByteArray toByteArray()
        {
            ByteArray ba = new ByteArray(9);
            // The archive number is cast to a byte, so values above 255 wrap.
            ba.append_u8((byte)arch);
            ba.append_DateTime_BE(this.time);
            return ba;
        }

    }
}
