/*
 * Reads and writes the flicker values of a main archive record, which sit right after the harmonic
 * block. Both methods first seek to the absolute offset 15 plus the U, I, THD, power, f and
 * harmonic lengths from the config. Each then handles, in the same order, every 16-bit value whose
 * bit is set in ac.flicker, so the two directions mirror each other.
 */
using QUADETOR.Lib;
using DevExpress.Xpo;

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Fields whose flicker bit is clear are neither read nor written, and keep their previous
    /// values.
    /// </summary>
    [NonPersistent]
    public class SmpArchiveMainFlicker : QuadetorStructureArcConfig
    {
        public SmpArchiveMainFlicker(Session session) : base(session) { }

        public SmpArchiveMainFlicker() { }

        public SmpArchiveMainFlicker(ByteArray data, SmpArcConfig ac)
        {
            fromByteArray(data, ac);
        }

        public SmpArchiveMainFlicker(ByteArray data, SmpArcConfig ac, Session session) : base(session)
        {
            fromByteArray(data, ac);
        }

        private ushort _flikr_Pst1;

        public ushort flikr_Pst1
        {
            get { return _flikr_Pst1; }
            set { _flikr_Pst1 = value; }
        }

        private ushort _flikr_Pst2;

        public ushort flikr_Pst2
        {
            get { return _flikr_Pst2; }
            set { _flikr_Pst2 = value; }
        }

        private ushort _flikr_Pst3;

        public ushort flikr_Pst3
        {
            get { return _flikr_Pst3; }
            set { _flikr_Pst3 = value; }
        }

        private ushort _flikr_Plt1;

        public ushort flikr_Plt1
        {
            get { return _flikr_Plt1; }
            set { _flikr_Plt1 = value; }
        }

        private ushort _flikr_Plt2;

        public ushort flikr_Plt2
        {
            get { return _flikr_Plt2; }
            set { _flikr_Plt2 = value; }
        }

        private ushort _flikr_Plt3;

        public ushort flikr_Plt3
        {
            get { return _flikr_Plt3; }
            set { _flikr_Plt3 = value; }
        }

        /// <summary>
        /// Bits 1, 2 and 4 select the three Pst values, and bits 16, 32 and 64 the three Plt
        /// values; bit 8 is not checked. E.g. flicker = 0x11 reads flikr_Pst1 and then flikr_Plt1,
        /// 4 bytes in all.
        /// </summary>
        public override void fromByteArray(ByteArray data, SmpArcConfig ac)
        {
            data.counter = (ushort)(15+ac.getULength()+ac.getILength()+ac.getTHDLength()+ac.getPowersLength()+ac.getfLength()+ac.getHarmLength());
            if ((ac.flicker & 1) != 0)
                flikr_Pst1 = data.read_u16_BE();
            if ((ac.flicker & 2) != 0)
                flikr_Pst2 = data.read_u16_BE();
            if ((ac.flicker & 4) != 0)
                flikr_Pst3 = data.read_u16_BE();
            if ((ac.flicker & 16) != 0)
                flikr_Plt1 = data.read_u16_BE();
            if ((ac.flicker & 32) != 0)
                flikr_Plt2 = data.read_u16_BE();
            if ((ac.flicker & 64) != 0)
                flikr_Plt3 = data.read_u16_BE();
        }

        /// <summary>
        /// Same offset and the same bit order as fromByteArray.
        /// </summary>
        public override void toByteArray(ref ByteArray data, SmpArcConfig ac)
        {
            data.counter = (ushort)(15+ac.getULength()+ac.getILength()+ac.getTHDLength()+ac.getPowersLength()+ac.getfLength()+ac.getHarmLength());
            if ((ac.flicker & 1) != 0)
                data.append_u16_BE(flikr_Pst1);
            if ((ac.flicker & 2) != 0)
                data.append_u16_BE(flikr_Pst2);
            if ((ac.flicker & 4) != 0)
                data.append_u16_BE(flikr_Pst3);
            if ((ac.flicker & 16) != 0)
                data.append_u16_BE(flikr_Plt1);
            if ((ac.flicker & 32) != 0)
                data.append_u16_BE(flikr_Plt2);
            if ((ac.flicker & 64) != 0)
                data.append_u16_BE(flikr_Plt3);
        }
    }
}
