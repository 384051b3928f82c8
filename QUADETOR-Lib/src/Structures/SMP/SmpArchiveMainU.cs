/*
 * Reads and writes big-endian 16-bit values for four uLN channels and three uLL channels, with the
 * layout taken from the uLN and uLL masks of an SmpArcConfig. Each mask selects channels with bits
 * 0x01 upward and adds max and then min values when bit 0x10 is set. The whole uLN group comes
 * before the uLL group. fromByteArray and toByteArray follow the same order, so the same config
 * must be used on both sides.
 */
using DevExpress.Xpo;
using QUADETOR.Communication;
using QUADETOR.Lib.DT.Structures;

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Container for 21 ushort values: avg, min and max for uLN1..uLN4 and uLL1..uLL3. Values not
    /// selected by the config keep their previous content.
    /// </summary>
    [NonPersistent]
    public class SmpArchiveMainU : QuadetorStructureArcConfig
    {

        #region SmpArchiveMainU fields
        /// <summary>
        /// uLN values: four channels, tested against bits 0x01, 0x02, 0x04 and 0x08 of ac.uLN.
        /// </summary>
        private ushort _avg_uLN1;
        private ushort _avg_uLN2;
        private ushort _avg_uLN3;
        private ushort _avg_uLN4;
        /// <summary>
        /// uLL values: three channels, so only bits 0x01, 0x02 and 0x04 of ac.uLL are tested; bit
        /// 0x08 of uLL has no effect here.
        /// </summary>
        private ushort _avg_uLL1;
        private ushort _avg_uLL2;
        private ushort _avg_uLL3;
        private ushort _min_uLN1;
        private ushort _min_uLN2;
        private ushort _min_uLN3;
        private ushort _min_uLN4;
        private ushort _min_uLL1;
        private ushort _min_uLL2;
        private ushort _min_uLL3;
        private ushort _max_uLN1;
        private ushort _max_uLN2;
        private ushort _max_uLN3;
        private ushort _max_uLN4;
        private ushort _max_uLL1;
        private ushort _max_uLL2;
        private ushort _max_uLL3;
        #endregion

        /// <summary>
        /// Returns the length reported by the config itself; this class does not compute it from
        /// the masks.
        /// </summary>
        public ushort getArcLen(SmpArcConfig ac)
        {
            return ac.getULength();
        }

        #region конструктори
        public SmpArchiveMainU(DevExpress.Xpo.Session session) : base(session)
        {
        }
        public SmpArchiveMainU()
        {
        }
        /// <summary>
        /// Parses at once from the data's current read position.
        /// </summary>
        public SmpArchiveMainU(ByteArray data, SmpArcConfig ac)
        {
            fromByteArray(data, ac);
        }
        public SmpArchiveMainU(ByteArray data, SmpArcConfig ac, DevExpress.Xpo.Session session) : base(session)
        {
            fromByteArray(data, ac);
        }
        #endregion

        #region SmpArchiveMainU fields links
        public ushort avg_uLN1 { get => _avg_uLN1; set => _avg_uLN1 = value; }
        public ushort avg_uLN2 { get => _avg_uLN2; set => _avg_uLN2 = value; }
        public ushort avg_uLN3 { get => _avg_uLN3; set => _avg_uLN3 = value; }
        public ushort avg_uLN4 { get => _avg_uLN4; set => _avg_uLN4 = value; }
        public ushort avg_uLL1 { get => _avg_uLL1; set => _avg_uLL1 = value; }
        public ushort avg_uLL2 { get => _avg_uLL2; set => _avg_uLL2 = value; }
        public ushort avg_uLL3 { get => _avg_uLL3; set => _avg_uLL3 = value; }
        public ushort min_uLN1 { get => _min_uLN1; set => _min_uLN1 = value; }
        public ushort min_uLN2 { get => _min_uLN2; set => _min_uLN2 = value; }
        public ushort min_uLN3 { get => _min_uLN3; set => _min_uLN3 = value; }
        public ushort min_uLN4 { get => _min_uLN4; set => _min_uLN4 = value; }
        public ushort min_uLL1 { get => _min_uLL1; set => _min_uLL1 = value; }
        public ushort min_uLL2 { get => _min_uLL2; set => _min_uLL2 = value; }
        public ushort min_uLL3 { get => _min_uLL3; set => _min_uLL3 = value; }
        public ushort max_uLN1 { get => _max_uLN1; set => _max_uLN1 = value; }
        public ushort max_uLN2 { get => _max_uLN2; set => _max_uLN2 = value; }
        public ushort max_uLN3 { get => _max_uLN3; set => _max_uLN3 = value; }
        public ushort max_uLN4 { get => _max_uLN4; set => _max_uLN4 = value; }
        public ushort max_uLL1 { get => _max_uLL1; set => _max_uLL1 = value; }
        public ushort max_uLL2 { get => _max_uLL2; set => _max_uLL2 = value; }
        public ushort max_uLL3 { get => _max_uLL3; set => _max_uLL3 = value; }
        #endregion

        /// <summary>
        /// Example: with uLN 0x13 and uLL 0x07 the order is avg_uLN1, avg_uLN2, max_uLN1, max_uLN2,
        /// min_uLN1, min_uLN2, avg_uLL1, avg_uLL2, avg_uLL3. That is 9 values, or 18 bytes; with
        /// uLL bit 0x10 clear, no uLL max or min is read.
        /// </summary>
        public override void fromByteArray(ByteArray data, SmpArcConfig ac)
        {
            if ((ac.uLN & 0x01) != 0)
                avg_uLN1 = data.read_u16_BE();
            if ((ac.uLN & 0x02) != 0)
                avg_uLN2 = data.read_u16_BE();
            if ((ac.uLN & 0x04) != 0)
                avg_uLN3 = data.read_u16_BE();
            if ((ac.uLN & 0x08) != 0)
                avg_uLN4 = data.read_u16_BE();
            // With bit 0x10, all uLN max values come first and then all uLN min values, each in
            // channel order.
            if ((ac.uLN & 0x10) != 0)
            {
                if ((ac.uLN & 0x01) != 0)
                    max_uLN1 = data.read_u16_BE();
                if ((ac.uLN & 0x02) != 0)
                    max_uLN2 = data.read_u16_BE();
                if ((ac.uLN & 0x04) != 0)
                    max_uLN3 = data.read_u16_BE();
                if ((ac.uLN & 0x08) != 0)
                    max_uLN4 = data.read_u16_BE();
                if ((ac.uLN & 0x01) != 0)
                    min_uLN1 = data.read_u16_BE();
                if ((ac.uLN & 0x02) != 0)
                    min_uLN2 = data.read_u16_BE();
                if ((ac.uLN & 0x04) != 0)
                    min_uLN3 = data.read_u16_BE();
                if ((ac.uLN & 0x08) != 0)
                    min_uLN4 = data.read_u16_BE();
            }

            // The uLL group starts only after the whole uLN group, including its max and min
            // blocks.
            if ((ac.uLL & 0x01) != 0)
                avg_uLL1 = data.read_u16_BE();
            if ((ac.uLL & 0x02) != 0)
                avg_uLL2 = data.read_u16_BE();
            if ((ac.uLL & 0x04) != 0)
                avg_uLL3 = data.read_u16_BE();
            // Same max-then-min layout as uLN, limited to three channels.
            if ((ac.uLL & 0x10) != 0)
            {
                if ((ac.uLL & 0x01) != 0)
                    max_uLL1 = data.read_u16_BE();
                if ((ac.uLL & 0x02) != 0)
                    max_uLL2 = data.read_u16_BE();
                if ((ac.uLL & 0x04) != 0)
                    max_uLL3 = data.read_u16_BE();
                if ((ac.uLL & 0x01) != 0)
                    min_uLL1 = data.read_u16_BE();
                if ((ac.uLL & 0x02) != 0)
                    min_uLL2 = data.read_u16_BE();
                if ((ac.uLL & 0x04) != 0)
                    min_uLL3 = data.read_u16_BE();
            }
        }

        /// <summary>
        /// Mirror of fromByteArray: it appends in the same order, so a block written with one
        /// config reads back only with an equal uLN and uLL.
        /// </summary>
        public override void toByteArray(ref ByteArray data, SmpArcConfig arcConfig)
        {
            if ((arcConfig.uLN & 0x01) != 0)
                data.append_u16_BE(avg_uLN1);
            if ((arcConfig.uLN & 0x02) != 0)
                data.append_u16_BE(avg_uLN2);
            if ((arcConfig.uLN & 0x04) != 0)
                data.append_u16_BE(avg_uLN3);
            if ((arcConfig.uLN & 0x08) != 0)
                data.append_u16_BE(avg_uLN4);
            if ((arcConfig.uLN & 0x10) != 0)
            {
                if ((arcConfig.uLN & 0x01) != 0)
                    data.append_u16_BE(max_uLN1);
                if ((arcConfig.uLN & 0x02) != 0)
                    data.append_u16_BE(max_uLN2);
                if ((arcConfig.uLN & 0x04) != 0)
                    data.append_u16_BE(max_uLN3);
                if ((arcConfig.uLN & 0x08) != 0)
                    data.append_u16_BE(max_uLN4);
                if ((arcConfig.uLN & 0x01) != 0)
                    data.append_u16_BE(min_uLN1);
                if ((arcConfig.uLN & 0x02) != 0)
                    data.append_u16_BE(min_uLN2);
                if ((arcConfig.uLN & 0x04) != 0)
                    data.append_u16_BE(min_uLN3);
                if ((arcConfig.uLN & 0x08) != 0)
                    data.append_u16_BE(min_uLN4);
            }

            if ((arcConfig.uLL & 0x01) != 0)
                data.append_u16_BE(avg_uLL1);
            if ((arcConfig.uLL & 0x02) != 0)
                data.append_u16_BE(avg_uLL2);
            if ((arcConfig.uLL & 0x04) != 0)
                data.append_u16_BE(avg_uLL3);
            // uLL max and min are appended only when uLL bit 0x10 is set, as on the read side.
            if ((arcConfig.uLL & 0x10) != 0)
            {
                if ((arcConfig.uLL & 0x01) != 0)
                    data.append_u16_BE(max_uLL1);
                if ((arcConfig.uLL & 0x02) != 0)
                    data.append_u16_BE(max_uLL2);
                if ((arcConfig.uLL & 0x04) != 0)
                    data.append_u16_BE(max_uLL3);
                if ((arcConfig.uLL & 0x01) != 0)
                    data.append_u16_BE(min_uLL1);
                if ((arcConfig.uLL & 0x02) != 0)
                    data.append_u16_BE(min_uLL2);
                if ((arcConfig.uLL & 0x04) != 0)
                    data.append_u16_BE(min_uLL3);
            }
        }
    }
}
