/*
 * Holds a device number and a sub-device type and turns them into a four-byte record, each value
 * as a big-endian 16-bit word.
 */
using System;
using QUADETOR.Communication;
using DevExpress.Xpo;

namespace QUADETOR.Structures.SMY_Z
{
    public class SMLSetSubdevice : QuadetorStructure
    {
        public UInt16 DeviceNumber { get; set; }
        public UInt16 SubDeviceType { get; set; }

        public SMLSetSubdevice()
        {
        }

        public SMLSetSubdevice(Session session) : base(session) { }

        public SMLSetSubdevice(ByteArray ba)
        {
            fromByteArray(ba);
        }

        public override void fromByteArray(ByteArray ba)
        {
            ba.counter = 0;
        }

        public override ByteArray toByteArray()
        {
            // DeviceNumber comes first and SubDeviceType second, so DeviceNumber 0x0102 with type
            // 3 gives bytes 01 02 00 03.
            ByteArray ba = new ByteArray(4);
            ba.append_u16_BE(DeviceNumber);
            ba.append_u16_BE(SubDeviceType);
            return ba;
        }
    }
}
