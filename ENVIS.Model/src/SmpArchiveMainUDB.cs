/*
 * Holds one archive record of up to four 16-bit raw values, u1..u4, selected by configuration bits
 * 0x01, 0x02, 0x04 and 0x08. The values are carried big-endian in that order, two bytes each, and
 * 0xFFFF marks an undefined value. The scaled float properties multiply by a factor from mtnMtp
 * and divide by 40: the first three use MTNc and the fourth uses MTNNc. Neither configByte nor
 * mtnMtp is persisted, so both must be assigned on a loaded object before its scaled values are
 * used.
 */
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using System;
namespace ENVIS.Model
{
    public class SmpArchiveMainUDB : XPLiteObject
    {
        /// <summary>
        /// Supplies MTNc, MTNNc and isSimonPlus, and stays null until assigned. u4C's getter reads
        /// it whenever bit 0x08 is set, even when the raw value is the marker.
        /// </summary>
        [NonPersistentAttribute]
        public MTNMTP mtnMtp = null;
        [NonPersistentAttribute]
        public byte configByte = 0x0;
        private int _Id;
        [Key(true)]
        public int Id
        {
            get { return _Id; }
            set {_Id = value;}
        }
        /// <summary>
        /// Raw persisted value as carried in the stream; 0xFFFF means undefined.
        /// </summary>
        private UInt16 _u1;
        public UInt16 u1
        {
            get { return _u1; }
            set { _u1 = value; }
        }
        private UInt16 _u2;
        public UInt16 u2
        {
            get { return _u2; }
            set { _u2 = value; }
        }
        private UInt16 _u3;
        public UInt16 u3
        {
            get { return _u3; }
            set { _u3 = value; }
        }
        private UInt16 _u4;
        public UInt16 u4
        {
            get { return _u4; }
            set { _u4 = value; }
        }
        
        /// <summary>
        /// NaN when bit 0x01 is off, NegativeInfinity for the marker, otherwise raw * MTNc / 40.
        /// For example, raw 400 with MTNc = 10 gives 100, and the setter turns 100 back into 100 /
        /// 10 * 40 = 400.
        /// </summary>
        [QuantityDescriptAttribute("1", "")]
        [ArcConfigAtrAttribute(null, 0x01)]
        [NonPersistentAttribute]
        public float u1C
        {
            get
            {
                if ((configByte & 0x01) != 0x01)
                    return float.NaN;
                else {
                    if (_u1 != 0xFFFF)
                        return _u1 * mtnMtp.MTNc / 40f;
                    else return float.NegativeInfinity; }
            }
            set { u1 = QUADETORConvert.ToUInt16(value / mtnMtp.MTNc * 40f); }
        }
        [QuantityDescriptAttribute("2", "")]
        [ArcConfigAtrAttribute(null, 0x02)]
        [NonPersistentAttribute]
        public float u2C
        {
            get {
                if ((configByte & 0x02) != 0x02)
                    return float.NaN;
                else {
                    if (_u2 != 0xFFFF)
                        return _u2 * mtnMtp.MTNc / 40f;
                    else
                        return float.NegativeInfinity; }
            }
            set { u2 = QUADETORConvert.ToUInt16(value / mtnMtp.MTNc * 40f); }
        }
        [QuantityDescriptAttribute("3", "")]
        [ArcConfigAtrAttribute(null, 0x04)]
        [NonPersistentAttribute]
        public float u3C
        {
            get {
                if ((configByte & 0x04) != 0x04)
                    return float.NaN;
                else {
                    if (_u3 != 0xFFFF)
                        return _u3 * mtnMtp.MTNc / 40f;
                    else return float.NegativeInfinity; }
            }
            set { u3 = QUADETORConvert.ToUInt16(value / mtnMtp.MTNc * 40f); }
        }
        /// <summary>
        /// Besides the bit test, returns NaN whenever mtnMtp.isSimonPlus is true, whatever the raw
        /// value is. The short-circuit means mtnMtp is only touched when bit 0x08 is set.
        /// </summary>
        [QuantityDescriptAttribute("N", "")]
        [ArcConfigAtrAttribute(null, 0x08)]
        [NonPersistentAttribute]
        public float u4C
        {
            get {
                if (((configByte & 0x08) != 0x08) || mtnMtp.isSimonPlus)
                    return float.NaN;
                else {
                    if (_u4 != 0xFFFF)
                        return _u4 * mtnMtp.MTNNc / 40f;
                    else
                        return float.NegativeInfinity; }
            }
            // The setter skips the isSimonPlus check, so a value written here may still read back
            // as NaN.
            set { u4 = QUADETORConvert.ToUInt16(value / mtnMtp.MTNNc * 40f); }
        }
        /// <summary>
        /// Decodes one record, taking a big-endian value for each enabled bit in u1..u4 order;
        /// disabled values stay 0. The bit order must match toByteArray for the fields to line up.
        /// </summary>
        public SmpArchiveMainUDB(ref ByteArray data, Session session, byte configByte, DevExpress.Xpo.Metadata.XPClassInfo clInfo) : 
            base(session, clInfo)
        {
            this.configByte = configByte;
            if ((configByte & 0x01) != 0)
                _u1 = data.read_u16_BE();
            if ((configByte & 0x02) != 0)
                _u2 = data.read_u16_BE();
            if ((configByte & 0x04) != 0)
                _u3 = data.read_u16_BE();
            if ((configByte & 0x08) != 0)
                _u4 = data.read_u16_BE();
        }

        /// <summary>
        /// Appends the enabled raw values big-endian in bit order, mirroring the decoding
        /// constructor; configByte 0 appends nothing.
        /// </summary>
        public void toByteArray(ref QUADETOR.Structures.ByteArray data)
        {
            if ((configByte & 0x01) != 0)
                data.append_u16_BE(u1);
            if ((configByte & 0x02) != 0)
                data.append_u16_BE(u2);
            if ((configByte & 0x04) != 0)
                data.append_u16_BE(u3);
            if ((configByte & 0x08) != 0)
                data.append_u16_BE(u4);
        }

        /// <summary>
        /// Appends one 0xFFFF marker per enabled bit, giving a record the same size as
        /// toByteArray's output whose scaled values all read as NegativeInfinity or NaN.
        /// </summary>
        public static void AddBAUndefined(byte configByte, ref QUADETOR.Structures.ByteArray data)
        {
            if ((configByte & 0x01) != 0)
                data.append_u16_BE(0xFFFF);
            if ((configByte & 0x02) != 0)
                data.append_u16_BE(0xFFFF);
            if ((configByte & 0x04) != 0)
                data.append_u16_BE(0xFFFF);
            if ((configByte & 0x08) != 0)
                data.append_u16_BE(0xFFFF);
        }

        public SmpArchiveMainUDB(DevExpress.Xpo.Session session) : base(session) { }

        public SmpArchiveMainUDB() : base(DevExpress.Xpo.Session.DefaultSession) { }
        /// <summary>
        /// Sets all four raw values to the marker; the NAN argument is not read. configByte stays
        /// 0, so the getters return NaN until it is assigned.
        /// </summary>
        public SmpArchiveMainUDB(bool NAN, DevExpress.Xpo.Session s) : base(s) {
            _u1 = 0xFFFF;
            _u2 = 0xFFFF;
            _u3 = 0xFFFF;
            _u4 = 0xFFFF;
        }
        /// <summary>
        /// Empty override that does not call the base, so nothing further runs after construction.
        /// </summary>
        public override void AfterConstruction() { }
    }

}
