/*
 * Reads an 83-byte configuration block and writes only its last two bytes back to the device. The
 * block holds a version byte, 20 big-endian 32-bit sizes and two trailing bytes. Reading uses
 * command 99 and writing uses command 100, and HasPin returns true.
 */
namespace QUADETOR.Structures.SMP
{
	[DevExpress.Xpo.NonPersistentAttribute]
	public class SmpAddittionCFG : QUADETOR.Structures.CMstructure
	{
        public SmpAddittionCFG() { }
        public SmpAddittionCFG(DevExpress.Xpo.Session session) : base(session) { }

        public SmpAddittionCFG(ByteArray ba)
        {
            fromByteArray(ba);
        }

        public override void fromByteArray(ByteArray ba)
        {
            // Resetting counter makes parsing start at byte 0 whatever was read from this buffer
            // before, and FlashSize is replaced by a new 20-element array on every call.
            ba.counter = 0;
            version = ba.read_u8();
            FlashSize = new int[20];
            for (int i = 0; i < 20; i++)
            {
                FlashSize[i] = (int)ba.read_u32_BE();
            }
            VLNYcfg = ba.read_u8();
            VLNYmem = ba.read_u8();
        }

        public override ByteArray toByteArray()
        {
            ByteArray ba = new ByteArray(2);
            ba.append_u8(VLNYcfg);
            ba.append_u8(VLNYmem);
            return ba;
        }

        public override byte GetCMD()
        {
            return 99;
        }

        public override byte SetCMD()
        {
            return 100;
        }

        public override bool HasPin()
        {
            return true;
        }

        public byte version;
        public int[] FlashSize;
        public byte VLNYcfg;
        public byte VLNYmem;
    }
}
