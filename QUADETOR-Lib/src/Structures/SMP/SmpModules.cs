/*
 * Sends a four-byte big-endian code under command 98, with 1 as the read command and HasPin true.
 * fromByteArray leaves the object unchanged, so the ByteArray constructor yields an instance with
 * code 0.
 */
namespace QUADETOR.Structures.SMP
{
	[DevExpress.Xpo.NonPersistentAttribute]
	public class SmpModules : QUADETOR.Structures.CMstructure
	{
        public SmpModules() { }
        public SmpModules(DevExpress.Xpo.Session session) : base(session) { }
        
        public SmpModules(ByteArray ba)
        {
            fromByteArray(ba);
        }

        public override void fromByteArray(ByteArray ba)
        {
            
        }

        public override ByteArray toByteArray()
        {
            ByteArray ba = new ByteArray(4);
            ba.append_u32_BE(code);
            return ba;
        }

        public override byte GetCMD()
        {
            return 1;
        }

        public override byte SetCMD()
        {
            return 98;
        }

        public override bool HasPin()
        {
            return true;
        }

        public uint code;
    }
}
