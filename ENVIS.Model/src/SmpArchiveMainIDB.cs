/*
 * Holds one archive record of up to four 16-bit raw values, i1..i4, read from and written to a
 * big-endian byte stream, and exposes scaled float views of them. A configuration byte picks which
 * values exist: bits 0x01, 0x02, 0x04 and 0x08 map to i1..i4. Every decoder and encoder tests the
 * bits in that order, so the stream holds only the enabled values, two bytes each. The raw value
 * 0xFFFF marks a value as undefined. The scaled properties also need mtn assigned, because they
 * multiply by its per-channel MTPc factors.
 */
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using System;
namespace ENVIS.Model
{
    public class SmpArchiveMainIDB : XPLiteObject
    {
        /// <summary>
        /// Scaling source for i1C..i4C and null after every constructor. Reading an enabled,
        /// defined channel dereferences it, and every setter always does, so callers must assign it
        /// first.
        /// </summary>
        [NonPersistentAttribute]
        public MTNMTP mtn = null;
        /// <summary>
        /// Channel mask, not stored in the database. Objects built by the session-only constructors
        /// or loaded from storage keep 0 here, so every scaled getter returns NaN until the mask is
        /// set.
        /// </summary>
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
        /// Raw persisted value exactly as carried in the stream; 0xFFFF means undefined.
        /// </summary>
        private UInt16 _i1;
        public UInt16 i1
        {
            get { return _i1; }
            set { _i1 = value; }
        }
        private UInt16 _i2;
        public UInt16 i2
        {
            get { return _i2; }
            set { _i2 = value; }
        }
        private UInt16 _i3;
        public UInt16 i3
        {
            get { return _i3; }
            set { _i3 = value; }
        }
        private UInt16 _i4;
        public UInt16 i4
        {
            get { return _i4; }
            set { _i4 = value; }
        }

        /// <summary>
        /// Scaled view of i1: NaN when bit 0x01 is off, NegativeInfinity for the 0xFFFF marker,
        /// otherwise raw * MTPc[0] / 5000. For example, raw 2500 with MTPc[0] = 100 gives 2500 *
        /// 100 / 5000 = 50.
        /// </summary>
        [QuantityDescriptAttribute("1", "")]
        [ArcConfigAtrAttribute(null, 0x01)]
        [NonPersistentAttribute]
        public float i1C
        {
            get {
                if ((configByte & 0x01) != 0x01)
                    return float.NaN;
                else {
                    if (_i1 != 0xFFFF)
                        return _i1 * mtn.MTPc[0] / 5000f;
                    else
                        return float.NegativeInfinity; }
            }
            // Reverses the getter: 50 with MTPc[0] = 100 stores 50 / 100 * 5000 = 2500. The setter
            // ignores configByte, so a write to a disabled channel still reads back as NaN.
            set { i1 = QUADETORConvert.ToUInt16(value / mtn.MTPc[0] * 5000f); }
        }
        /// <summary>
        /// Same scheme as i1C, driven by bit 0x02 and MTPc[1].
        /// </summary>
        [QuantityDescriptAttribute("2", "")]
        [ArcConfigAtrAttribute(null, 0x02)]
        [NonPersistentAttribute]
        public float i2C
        {
            get {
                if ((configByte & 0x02) != 0x02)
                    return float.NaN;
                else {
                    if (_i2 != 0xFFFF)
                        return _i2 * mtn.MTPc[1] / 5000f;
                    else
                        return float.NegativeInfinity; }
            }
            set { i2 = QUADETORConvert.ToUInt16(value / mtn.MTPc[1] * 5000f); }
        }
        [QuantityDescriptAttribute("3", "")]
        [ArcConfigAtrAttribute(null, 0x04)]
        [NonPersistentAttribute]
        public float i3C
        {
            get
            {
                if ((configByte & 0x04) != 0x04)
                    return float.NaN;
                else {
                    if (_i3 != 0xFFFF)
                        return _i3 * mtn.MTPc[2] / 5000f;
                    else
                        return float.NegativeInfinity;  }
            }
            set { i3 = QUADETORConvert.ToUInt16(value / mtn.MTPc[2] * 5000f); }
        }
        [QuantityDescriptAttribute("N", "")]
        [ArcConfigAtrAttribute(null, 0x08)]
        [NonPersistentAttribute]
        public float i4C
        {
            get {
                if ((configByte & 0x08) != 0x08)
                    return float.NaN;
                else {
                    if (_i4 != 0xFFFF)
                        return _i4 * mtn.MTPc[3] / 5000f;
                    else
                        return float.NegativeInfinity;
                }
            }
            set { i4 = QUADETORConvert.ToUInt16(value / mtn.MTPc[3] * 5000f); }
        }
        /// <summary>
        /// Sum of the first three scaled values, which is what mask 0x07 covers. If any of the
        /// three is disabled, its NaN makes the sum NaN. Otherwise an undefined one makes the sum
        /// NegativeInfinity.
        /// </summary>
        [QuantityDescriptAttribute("∑{}", "")]
        [ArcConfigAtrAttribute(null, 0x07)]
        [NonPersistentAttribute]
        public float i3PC { get { return i1C + i2C + i3C; } }

        /// <summary>
        /// Decodes one record, taking a big-endian value for each enabled bit in i1..i4 order;
        /// disabled values stay 0. The bit order must match toByteArray, or the values land in the
        /// wrong fields.
        /// </summary>
        public SmpArchiveMainIDB(ref ByteArray data, Session session, byte configByte, DevExpress.Xpo.Metadata.XPClassInfo clInfo) :
            base(session, clInfo)
        {
            this.configByte = configByte;
            if ((configByte & 0x01) != 0)
                _i1 = data.read_u16_BE();
            if ((configByte & 0x02) != 0)
                _i2 = data.read_u16_BE();
            if ((configByte & 0x04) != 0)
                _i3 = data.read_u16_BE();
            if ((configByte & 0x08) != 0)
                _i4 = data.read_u16_BE();
        }

        /// <summary>
        /// Decodes like the other constructor and also reports DefinedValues. It ends true when at
        /// least one enabled value is not 0xFFFF, and stays false for configByte 0 or an all-marker
        /// record.
        /// </summary>
        public SmpArchiveMainIDB(ref ByteArray data, Session session, byte configByte, DevExpress.Xpo.Metadata.XPClassInfo clInfo, out bool DefinedValues) :
            base(session, clInfo)
        {
            DefinedValues = false;
            this.configByte = configByte;
            if ((configByte & 0x01) != 0) {
                _i1 = data.read_u16_BE();
                if (_i1 != 0xFFFF)
                    DefinedValues = true;
            }
            if ((configByte & 0x02) != 0) {
                _i2 = data.read_u16_BE();
                if (_i2 != 0xFFFF)
                    DefinedValues = true;
            }
            if ((configByte & 0x04) != 0) {
                _i3 = data.read_u16_BE();
                if (_i3 != 0xFFFF)
                    DefinedValues = true;
            }
            if ((configByte & 0x08) != 0) {
                _i4 = data.read_u16_BE();
                if (_i4 != 0xFFFF)
                    DefinedValues = true;
            }
        }

        /// <summary>
        /// Appends the enabled raw values big-endian in bit order, the inverse of the decoding
        /// constructors. For configByte 0 it appends nothing.
        /// </summary>
        public void toByteArray(ref QUADETOR.Structures.ByteArray data)
        {
            if ((configByte & 0x01) != 0)
                data.append_u16_BE(i1);
            if ((configByte & 0x02) != 0)
                data.append_u16_BE(i2);
            if ((configByte & 0x04) != 0)
                data.append_u16_BE(i3);
            if ((configByte & 0x08) != 0)
                data.append_u16_BE(i4);
        }

        /// <summary>
        /// Appends one 0xFFFF marker per enabled bit, giving a record the same size as
        /// toByteArray's output that decodes as all undefined. Bits above 0x08 in the uint are
        /// ignored.
        /// </summary>
        public static void AddBAUndefined(uint configByte, ref QUADETOR.Structures.ByteArray data)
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

        /// <summary>
        /// Encoded size in bytes: the enabled bits are counted, then the shift doubles the count.
        /// For configByte 0x0B, bits 0x01, 0x02 and 0x08 give 3 values, so 6 bytes; 0x00 gives 0.
        /// </summary>
        public static int GetLength(uint configByte)
        {
            int QUAN = 0;
            if ((configByte & 0x01) != 0)
                QUAN += 1;
            if ((configByte & 0x02) != 0)
                QUAN += 1;
            if ((configByte & 0x04) != 0)
                QUAN += 1;
            if ((configByte & 0x08) != 0)
                QUAN += 1;
            return (QUAN << 1);
        }

        public SmpArchiveMainIDB(DevExpress.Xpo.Session session) : base(session) { }

        /// <summary>
        /// Binds to XPO's default session.
        /// </summary>
        public SmpArchiveMainIDB() : base(DevExpress.Xpo.Session.DefaultSession) { }
        /// <summary>
        /// Marks all four raw values as undefined; the NAN argument itself is never read.
        /// configByte stays 0, so the scaled getters return NaN rather than NegativeInfinity until
        /// it is set.
        /// </summary>
        public SmpArchiveMainIDB(bool NAN, DevExpress.Xpo.Session s) : base(s) {
            _i1 = 0xFFFF; _i2 = 0xFFFF; _i3 = 0xFFFF; _i4 = 0xFFFF;
        }
        /// <summary>
        /// Empty override that does not call the base, so nothing extra runs after construction.
        /// </summary>
        public override void AfterConstruction() { }
    }
}
