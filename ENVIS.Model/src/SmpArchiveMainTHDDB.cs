/*
 * Holds one archive record of up to four 16-bit raw values, t1..t4, selected by configuration bits
 * 0x01, 0x02, 0x04 and 0x08. The values travel big-endian in that bit order, two bytes each, and
 * 0xFFFF marks an undefined value. The scaled float properties need no external scaling object;
 * they just divide the raw value by 100. The decoding constructors, toByteArray, AddBAUndefined
 * and GetLength test the bits in the same order, so bytes written with one configByte decode
 * correctly only with that same configByte.
 */
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using System;
namespace ENVIS.Model
{
    public class SmpArchiveMainTHDDB : XPLiteObject
    {
        /// <summary>
        /// Channel mask, not persisted. It is 0 on objects built by the session-only constructors
        /// or loaded from storage, which makes each scaled getter return NaN.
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
        /// Raw persisted value as carried in the stream; 0xFFFF means undefined.
        /// </summary>
        private UInt16 _t1;
        public UInt16 t1
        {
            get { return _t1; }
            set { _t1 = value; }
        }
        private UInt16 _t2;
        public UInt16 t2
        {
            get { return _t2; }
            set { _t2 = value; }
        }
        private UInt16 _t3;
        public UInt16 t3
        {
            get { return _t3; }
            set { _t3 = value; }
        }
        private UInt16 _t4;
        public UInt16 t4
        {
            get { return _t4; }
            set { _t4 = value; }
        }
        /// <summary>
        /// NaN when bit 0x01 is off, NegativeInfinity for the 0xFFFF marker, otherwise raw / 100,
        /// so raw 345 reads as 3.45. In the nested if/else, the first else belongs to the marker
        /// test and the last else to the bit test.
        /// </summary>
        [QuantityDescriptAttribute("1", "")]
        [ArcConfigAtrAttribute(null, 0x01)]
        [NonPersistentAttribute]
        public float t1C
        {
            get { 
                if ((configByte & 0x01) == 0x01)
                    if (_t1 != 0xFFFF)
                        return t1 / 100f;
                    else
                        return float.NegativeInfinity;
                else
                    return float.NaN;
            }
            // Inverse scaling; 3.45 is stored as 345. Values that do not fit in 16 bits depend on
            // how QUADETORConvert.ToUInt16 handles them.
            set { t1 = QUADETORConvert.ToUInt16(value * 100f); }
        }
        [QuantityDescriptAttribute("2", "")]
        [ArcConfigAtrAttribute(null, 0x02)]
        [NonPersistentAttribute]
        public float t2C
        {
            get { 
                if ((configByte & 0x02) == 0x02)
                    if (_t2 != 0xFFFF)
                        return t2 / 100f;
                    else
                        return float.NegativeInfinity;
                else 
                    return float.NaN;
            }
            // Writing does not set bit 0x02 in configByte, so if the mask lacks it the getter
            // still returns NaN after this store.
            set { t2 = QUADETORConvert.ToUInt16(value * 100f); }
        }
        /// <summary>
        /// Same scheme as t1C, driven by bit 0x04.
        /// </summary>
        [QuantityDescriptAttribute("3", "")]
        [ArcConfigAtrAttribute(null, 0x04)]
        [NonPersistentAttribute]
        public float t3C
        {
            get { 
                if ((configByte & 0x04) == 0x04)
                    if (_t3 != 0xFFFF)
                        return t3 / 100f;
                    else
                        return float.NegativeInfinity;
                else 
                    return float.NaN;
            }
            set { t3 = QUADETORConvert.ToUInt16(value * 100f); }
        }
        /// <summary>
        /// Same scheme as t1C, driven by bit 0x08.
        /// </summary>
        [QuantityDescriptAttribute("N", "")]
        [ArcConfigAtrAttribute(null, 0x08)]
        [NonPersistentAttribute]
        public float t4C
        {
            get { 
                if ((configByte & 0x08) == 0x08)
                    if (_t4 != 0xFFFF)
                        return t4 / 100f;
                    else
                        return float.NegativeInfinity;
                else 
                    return float.NaN;
            }
            set { t4 = QUADETORConvert.ToUInt16(value * 100f); }
        }

        /// <summary>
        /// Decodes one record, taking a big-endian value for each enabled bit in t1..t4 order;
        /// disabled values keep 0. The order must match toByteArray so that the values line up with
        /// their fields.
        /// </summary>
        public SmpArchiveMainTHDDB(ref ByteArray data, Session session, byte configByte, DevExpress.Xpo.Metadata.XPClassInfo clInfo) :
            base(session, clInfo)
        {
            this.configByte = configByte;
            if ((configByte & 0x01) != 0)
                _t1 = data.read_u16_BE();
            if ((configByte & 0x02) != 0)
                _t2 = data.read_u16_BE();
            if ((configByte & 0x04) != 0)
                _t3 = data.read_u16_BE();
            if ((configByte & 0x08) != 0)
                _t4 = data.read_u16_BE();
        }

        /// <summary>
        /// Decodes like the other constructor and sets DefinedValues to true when any enabled value
        /// differs from 0xFFFF. A configByte of 0 or a record made only of markers leaves it false.
        /// </summary>
        public SmpArchiveMainTHDDB(ref ByteArray data, Session session, byte configByte, DevExpress.Xpo.Metadata.XPClassInfo clInfo, out bool DefinedValues) :
            base(session, clInfo)
        {
            DefinedValues = false;
            this.configByte = configByte;
            if ((configByte & 0x01) != 0)
            {
                _t1 = data.read_u16_BE();
                if (_t1 != 0xFFFF)
                    DefinedValues = true;
            }
            if ((configByte & 0x02) != 0)
            {
                _t2 = data.read_u16_BE();
                if (_t2 != 0xFFFF)
                    DefinedValues = true;
            }
            if ((configByte & 0x04) != 0)
            {
                _t3 = data.read_u16_BE();
                if (_t3 != 0xFFFF)
                    DefinedValues = true;
            }
            if ((configByte & 0x08) != 0)
            {
                _t4 = data.read_u16_BE();
                if (_t4 != 0xFFFF)
                    DefinedValues = true;
            }
        }

        /// <summary>
        /// Appends the enabled raw values big-endian in bit order, mirroring the decoding
        /// constructors; configByte 0 appends nothing.
        /// </summary>
        public void toByteArray(ref QUADETOR.Structures.ByteArray data)
        {
            if ((configByte & 0x01) != 0)
                data.append_u16_BE(t1);
            if ((configByte & 0x02) != 0)
                data.append_u16_BE(t2);
            if ((configByte & 0x04) != 0)
                data.append_u16_BE(t3);
            if ((configByte & 0x08) != 0)
                data.append_u16_BE(t4);
        }

        /// <summary>
        /// Appends one 0xFFFF marker per enabled bit. The result has the same length as
        /// toByteArray's output and decodes with DefinedValues false.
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

        /// <summary>
        /// Encoded size in bytes: the enabled bits are counted, then the shift doubles the count.
        /// For configByte 0x05, bits 0x01 and 0x04 give 2 values, so 4 bytes. Bits above 0x08 add
        /// nothing.
        /// </summary>
        public static int GetLength(byte configByte)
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

        public SmpArchiveMainTHDDB(DevExpress.Xpo.Session session) : base(session) { }

        public SmpArchiveMainTHDDB() : base(DevExpress.Xpo.Session.DefaultSession) { }
        /// <summary>
        /// Sets every raw value to the 0xFFFF marker; the NAN flag is not read. With configByte
        /// still 0, the getters return NaN until the mask is assigned.
        /// </summary>
        public SmpArchiveMainTHDDB(bool NAN, DevExpress.Xpo.Session s) : base(s) {
            _t1 = 0xFFFF;
            _t2 = 0xFFFF;
            _t3 = 0xFFFF;
            _t4 = 0xFFFF;
        }

        /// <summary>
        /// Empty override without a base call, so no further initialization runs after
        /// construction.
        /// </summary>
        public override void AfterConstruction() { }
    }

}
