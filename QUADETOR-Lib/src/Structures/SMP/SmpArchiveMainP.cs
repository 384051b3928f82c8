/*
 * Reads and writes a variable-length block of big-endian floats for four P channels and their
 * Pminus counterparts, with the layout chosen by one config byte. Bits 0x01 to 0x08 select
 * channels 1 to 4. Bit 0x20 puts each channel's Pminus value straight after its P value. Bit 0x10
 * adds a max block and then a min block after the avg block. fromByteArray and toByteArray walk
 * the same branches in the same order, so a block written with a given config byte reads back only
 * with that same byte.
 */
using DevExpress.Xpo;
using QUADETOR.Communication;
using QUADETOR.Lib.DT.Structures;

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Container for 24 float values: avg, min and max for P1..P4 and for Pminus1..Pminus4. Only
    /// the values selected by the config byte take part in a transfer; the rest keep whatever they
    /// held before, which is 0 on a fresh instance.
    /// </summary>
    [NonPersistent]
    public class SmpArchiveMainP : QuadetorStructureByteConfig
    {
        #region SmpArchiveMainP fields
        /// <summary>
        /// P values for channels 1 to 4; the trailing digit matches config bit 1 &lt;&lt; (digit -
        /// 1).
        /// </summary>
        private float _avg_P1;
        private float _avg_P2;
        private float _avg_P3;
        private float _avg_P4;
        private float _min_P1;
        private float _min_P2;
        private float _min_P3;
        private float _min_P4;
        private float _max_P1;
        private float _max_P2;
        private float _max_P3;
        private float _max_P4;

        /// <summary>
        /// Pminus values, read or written only when bit 0x20 is set as well as the channel's own
        /// bit.
        /// </summary>
        private float _avg_Pminus1;
        private float _avg_Pminus2;
        private float _avg_Pminus3;
        private float _avg_Pminus4;
        private float _min_Pminus1;
        private float _min_Pminus2;
        private float _min_Pminus3;
        private float _min_Pminus4;
        private float _max_Pminus1;
        private float _max_Pminus2;
        private float _max_Pminus3;
        private float _max_Pminus4;
        #endregion

        #region конструктори
        /// <summary>
        /// Leaves every value at 0; the caller fills it through the properties or fromByteArray.
        /// </summary>
        public SmpArchiveMainP(DevExpress.Xpo.Session session) : base(session)
        {
        }
        public SmpArchiveMainP()
        {
        }
        /// <summary>
        /// Parses the block at once, starting from the data's current read position, so the caller
        /// must place that position first.
        /// </summary>
        public SmpArchiveMainP(ByteArray data, byte configByte)
        {
            fromByteArray(data, configByte);
        }
        /// <summary>
        /// Same as above but attached to the given session through the base constructor.
        /// </summary>
        public SmpArchiveMainP(ByteArray data, byte configByte, DevExpress.Xpo.Session session) : base(session)
        {
            fromByteArray(data, configByte);
        }
        #endregion

        /// <summary>
        /// Reads floats one after another in a fixed order: avg, then max, then min, each in
        /// channel order, with Pminus interleaved. Example with configByte 0x33 (bits 0x01, 0x02,
        /// 0x10, 0x20): avg_P1, avg_Pminus1, avg_P2, avg_Pminus2, max_P1, max_Pminus1, max_P2,
        /// max_Pminus2, min_P1, min_Pminus1, min_P2, min_Pminus2. That is 12 floats, or 48 bytes. A
        /// byte with no channel bits reads nothing, even when 0x10 or 0x20 is set.
        /// </summary>
        public override void fromByteArray(ByteArray data, byte configByte)
        {
            if ((configByte & 0x01) != 0)
            {
                avg_P1 = data.read_float_BE();
                // Bit 0x20 only takes effect inside a selected channel, so the Pminus value always
                // directly follows its P value in the stream.
                if ((configByte & 0x20) != 0)
                    avg_Pminus1 = data.read_float_BE();
            }
            if ((configByte & 0x02) != 0)
            {
                avg_P2 = data.read_float_BE();
                if ((configByte & 0x20) != 0)
                    avg_Pminus2 = data.read_float_BE();
            }
            if ((configByte & 0x04) != 0)
            {
                avg_P3 = data.read_float_BE();
                if ((configByte & 0x20) != 0)
                    avg_Pminus3 = data.read_float_BE();
            }
            if ((configByte & 0x08) != 0)
            {
                avg_P4 = data.read_float_BE();
                if ((configByte & 0x20) != 0)
                    avg_Pminus4 = data.read_float_BE();
            }
            // The max and min blocks exist only when bit 0x10 is set; without it, a block holds
            // only avg values.
            if ((configByte & 0x10) != 0)
            {
                // Max values come before min values for all channels, not as max/min pairs per
                // channel.
                if ((configByte & 0x01) != 0)
                {
                    max_P1 = data.read_float_BE();
                    if ((configByte & 0x20) != 0)
                        max_Pminus1 = data.read_float_BE();
                }
                if ((configByte & 0x02) != 0)
                {
                    max_P2 = data.read_float_BE();
                    if ((configByte & 0x20) != 0)
                        max_Pminus2 = data.read_float_BE();
                }
                if ((configByte & 0x04) != 0)
                {
                    max_P3 = data.read_float_BE();
                    if ((configByte & 0x20) != 0)
                        max_Pminus3 = data.read_float_BE();
                }
                if ((configByte & 0x08) != 0)
                {
                    max_P4 = data.read_float_BE();
                    if ((configByte & 0x20) != 0)
                        max_Pminus4 = data.read_float_BE();
                }
                // Min block, using the same channel and Pminus bits as the max block above.
                if ((configByte & 0x01) != 0)
                {
                    min_P1 = data.read_float_BE();
                    if ((configByte & 0x20) != 0)
                        min_Pminus1 = data.read_float_BE();
                }
                if ((configByte & 0x02) != 0)
                {
                    min_P2 = data.read_float_BE();
                    if ((configByte & 0x20) != 0)
                        min_Pminus2 = data.read_float_BE();
                }
                if ((configByte & 0x04) != 0)
                {
                    min_P3 = data.read_float_BE();
                    if ((configByte & 0x20) != 0)
                        min_Pminus3 = data.read_float_BE();
                }
                if ((configByte & 0x08) != 0)
                {
                    min_P4 = data.read_float_BE();
                    if ((configByte & 0x20) != 0)
                        min_Pminus4 = data.read_float_BE();
                }
            }
        }
        #region SmpArchiveMainP fields links
        /// <summary>
        /// Plain pass-through properties with no checks; fromByteArray and toByteArray work through
        /// them.
        /// </summary>
        public float avg_P1 { get => _avg_P1; set => _avg_P1 = value; }
        public float avg_P2 { get => _avg_P2; set => _avg_P2 = value; }
        public float avg_P3 { get => _avg_P3; set => _avg_P3 = value; }
        public float avg_P4 { get => _avg_P4; set => _avg_P4 = value; }
        public float min_P1 { get => _min_P1; set => _min_P1 = value; }
        public float min_P2 { get => _min_P2; set => _min_P2 = value; }
        public float min_P3 { get => _min_P3; set => _min_P3 = value; }
        public float min_P4 { get => _min_P4; set => _min_P4 = value; }
        public float max_P1 { get => _max_P1; set => _max_P1 = value; }
        public float max_P2 { get => _max_P2; set => _max_P2 = value; }
        public float max_P3 { get => _max_P3; set => _max_P3 = value; }
        public float max_P4 { get => _max_P4; set => _max_P4 = value; }

        public float avg_Pminus1 { get => _avg_Pminus1; set => _avg_Pminus1 = value; }
        public float avg_Pminus2 { get => _avg_Pminus2; set => _avg_Pminus2 = value; }
        public float avg_Pminus3 { get => _avg_Pminus3; set => _avg_Pminus3 = value; }
        public float avg_Pminus4 { get => _avg_Pminus4; set => _avg_Pminus4 = value; }
        public float min_Pminus1 { get => _min_Pminus1; set => _min_Pminus1 = value; }
        public float min_Pminus2 { get => _min_Pminus2; set => _min_Pminus2 = value; }
        public float min_Pminus3 { get => _min_Pminus3; set => _min_Pminus3 = value; }
        public float min_Pminus4 { get => _min_Pminus4; set => _min_Pminus4 = value; }
        public float max_Pminus1 { get => _max_Pminus1; set => _max_Pminus1 = value; }
        public float max_Pminus2 { get => _max_Pminus2; set => _max_Pminus2 = value; }
        public float max_Pminus3 { get => _max_Pminus3; set => _max_Pminus3 = value; }
        public float max_Pminus4 { get => _max_Pminus4; set => _max_Pminus4 = value; }
        #endregion

        /// <summary>
        /// Appends values in exactly the order fromByteArray reads them; changing the order in one
        /// method without the other breaks round-tripping. Values are appended at the end of data,
        /// so several blocks can be chained into one buffer.
        /// </summary>
        public override void toByteArray(ref ByteArray data, byte configByte)
        {
            if ((configByte & 0x01) != 0)
            {
                data.append_float_BE(avg_P1);
                if ((configByte & 0x20) != 0)
                    data.append_float_BE(avg_Pminus1);
            }
            if ((configByte & 0x02) != 0)
            {
                data.append_float_BE(avg_P2);
                if ((configByte & 0x20) != 0)
                    data.append_float_BE(avg_Pminus2);
            }
            if ((configByte & 0x04) != 0)
            {
                data.append_float_BE(avg_P3);
                if ((configByte & 0x20) != 0)
                    data.append_float_BE(avg_Pminus3);
            }
            if ((configByte & 0x08) != 0)
            {
                data.append_float_BE(avg_P4);
                if ((configByte & 0x20) != 0)
                    data.append_float_BE(avg_Pminus4);
            }
            // Bit 0x10 gates the max and min blocks here too, keeping the written length equal to
            // what fromByteArray will consume.
            if ((configByte & 0x10) != 0)
            {
                if ((configByte & 0x01) != 0)
                {
                    data.append_float_BE(max_P1);
                    if ((configByte & 0x20) != 0)
                        data.append_float_BE(max_Pminus1);
                }
                if ((configByte & 0x02) != 0)
                {
                    data.append_float_BE(max_P2);
                    if ((configByte & 0x20) != 0)
                        data.append_float_BE(max_Pminus2);
                }
                if ((configByte & 0x04) != 0)
                {
                    data.append_float_BE(max_P3);
                    if ((configByte & 0x20) != 0)
                        data.append_float_BE(max_Pminus3);
                }
                if ((configByte & 0x08) != 0)
                {
                    data.append_float_BE(max_P4);
                    if ((configByte & 0x20) != 0)
                        data.append_float_BE(max_Pminus4);
                }
                // Min block written after the whole max block, matching the read order.
                if ((configByte & 0x01) != 0)
                {
                    data.append_float_BE(min_P1);
                    if ((configByte & 0x20) != 0)
                        data.append_float_BE(min_Pminus1);
                }
                if ((configByte & 0x02) != 0)
                {
                    data.append_float_BE(min_P2);
                    if ((configByte & 0x20) != 0)
                        data.append_float_BE(min_Pminus2);
                }
                if ((configByte & 0x04) != 0)
                {
                    data.append_float_BE(min_P3);
                    if ((configByte & 0x20) != 0)
                        data.append_float_BE(min_Pminus3);
                }
                if ((configByte & 0x08) != 0)
                {
                    data.append_float_BE(min_P4);
                    if ((configByte & 0x20) != 0)
                        data.append_float_BE(min_Pminus4);
                }
            }
        }
    }
}
