/*
 * Holds four analog I/O channels, A1 to A4, each made of a TIOcontrol and a TIOpoint. The
 * TIOcontrol carries a u16 control and a u8 phase, and the TIOpoint carries s16 valueC and s16
 * valueO, so each channel takes seven bytes and all four take 28. The public fields hold the
 * objects that parsing fills, and the [Persistent] properties expose those same objects for XPO
 * storage.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace QUADETOR.Structures.SMP
{
    #region IO analogové
    public class TIOconfig : QuadetorStructure
    {
        private int _Id;

        /// <summary>
        /// Key(true) makes XPO generate the Id value.
        /// </summary>
        [Key(true)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        // v paměti
        [NonPersistent]
        public TIOcontrol A1_c = new TIOcontrol();
        /// <summary>
        /// Every channel field starts with an instance, so fromByteArray can write into it without
        /// creating objects first.
        /// </summary>
        [NonPersistent]
        public TIOpoint A1_p = new TIOpoint();
        [NonPersistent]
        public TIOcontrol A2_c = new TIOcontrol();
        [NonPersistent]
        public TIOpoint A2_p = new TIOpoint();
        [NonPersistent]
        public TIOcontrol A3_c = new TIOcontrol();
        [NonPersistent]
        public TIOpoint A3_p = new TIOpoint();
        [NonPersistent]
        public TIOcontrol A4_c = new TIOcontrol();
        [NonPersistent]
        public TIOpoint A4_p = new TIOpoint();

        // persistent
        [Persistent]
        public TIOcontrol A1_cD
        {
            // Each persistent property reads and writes the matching field, so storing through XPO
            // uses the object the parser fills.
            get { return A1_c; }
            set { A1_c = value; }
        }
        [Persistent]
        public TIOpoint A1_pD
        {
            get { return A1_p; }
            set { A1_p = value; }
        }
        [Persistent]
        public TIOcontrol A2_cD
        {
            get { return A2_c; }
            set { A2_c = value; }
        }
        [Persistent]
        public TIOpoint A2_pD
        {
            get { return A2_p; }
            set { A2_p = value; }
        }
        [Persistent]
        public TIOcontrol A3_cD
        {
            get { return A3_c; }
            set { A3_c = value; }
        }
        [Persistent]
        public TIOpoint A3_pD
        {
            get { return A3_p; }
            set { A3_p = value; }
        }
        [Persistent]
        public TIOcontrol A4_cD
        {
            get { return A4_c; }
            set { A4_c = value; }
        }
        [Persistent]
        public TIOpoint A4_pD
        {
            get { return A4_p; }
            set { A4_p = value; }
        }


        public TIOconfig() : base() { }

        public TIOconfig(Session ses) : base(ses) { }

        public TIOconfig(ByteArray ba, Session ses) : base(ses)
        {
            fromByteArray(ba);
        }

        public TIOconfig(ByteArray ba)
        {
            fromByteArray(ba);
        }

        /// <summary>
        /// Does not reset the counter, so reading starts wherever the caller left it;
        /// SmpOutputConfig relies on this to read the block right after its Input bytes. Channels
        /// are read in order A1 to A4 as control, phase, valueC, valueO.
        /// </summary>
        public override void fromByteArray(ByteArray ba)
        {
            A1_c.control = ba.read_u16_BE();
            A1_c.phase = ba.read_u8();
            A1_p.valueC = ba.read_s16_BE();
            A1_p.valueO = ba.read_s16_BE();

            A2_c.control = ba.read_u16_BE();
            A2_c.phase = ba.read_u8();
            A2_p.valueC = ba.read_s16_BE();
            A2_p.valueO = ba.read_s16_BE();

            A3_c.control = ba.read_u16_BE();
            A3_c.phase = ba.read_u8();
            A3_p.valueC = ba.read_s16_BE();
            A3_p.valueO = ba.read_s16_BE();

            A4_c.control = ba.read_u16_BE();
            A4_c.phase = ba.read_u8();
            A4_p.valueC = ba.read_s16_BE();
            A4_p.valueO = ba.read_s16_BE();
        }

        public override ByteArray toByteArray()
        {

            // 4 channels times 7 bytes; the appends follow the same order as fromByteArray.
            ByteArray ba = new ByteArray(4 * 7);

            ba.append_u16_BE(A1_c.control);
            ba.append_u8(A1_c.phase);
            ba.append_s16_BE(A1_p.valueC);
            ba.append_s16_BE(A1_p.valueO);

            ba.append_u16_BE(A2_c.control);
            ba.append_u8(A2_c.phase);
            ba.append_s16_BE(A2_p.valueC);
            ba.append_s16_BE(A2_p.valueO);

            ba.append_u16_BE(A3_c.control);
            ba.append_u8(A3_c.phase);
            ba.append_s16_BE(A3_p.valueC);
            ba.append_s16_BE(A3_p.valueO);

            ba.append_u16_BE(A4_c.control);
            ba.append_u8(A4_c.phase);
            ba.append_s16_BE(A4_p.valueC);
            ba.append_s16_BE(A4_p.valueO);
            return ba;
        }
    }
    #endregion


}
