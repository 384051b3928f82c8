/*
 * Three command structures move a screen image between the device and a local buffer d, in windows
 * set by Set(pos, len). TFTScreenGet both reads windows into its 76800-byte buffer and writes them
 * back, choosing the request layout from whichever of GetCMD or SetCMD was called last.
 * TFTScreenSet only writes windows. GLCDScreenGet reads a fixed 6400-byte bitmap and expands it
 * into one byte per bit. All three use command codes 71 and 72.
 */
namespace QUADETOR.Structures.SMP
{
	[DevExpress.Xpo.NonPersistentAttribute]
	public class TFTScreenGet : QUADETOR.Structures.CMstructure
	{
        public TFTScreenGet() { }
        public TFTScreenGet(DevExpress.Xpo.Session session) : base(session) { }

        public TFTScreenGet(ByteArray ba)
        {
            fromByteArray(ba);
        }

        /// <summary>
        /// Call Set before toByteArray or fromByteArray, because both use pos and len to index d. A
        /// pos + len beyond 76800 makes the copy loops throw.
        /// </summary>
        public void Set(int pos, int len)
        {
            this.pos = pos;
            this.len = len;
        }

        public override void fromByteArray(ByteArray ba)
        {
            byte[] buf = ba.read_Bytes(len);
            for(int i=0; i < len; i++ )
            {
                d[pos + i] = buf[i];
            }
        }

        /// <summary>
        /// GetCmd selects the layout. After GetCMD the request is just pos and len as signed
        /// big-endian 32-bit values, 8 bytes in all. After SetCMD it is a length byte, the cmd
        /// bytes, pos, len and then len bytes of d starting at pos; for a 3-byte cmd and len 100
        /// the capacity is 9 + 3 + 100 = 112.
        /// </summary>
        public override ByteArray toByteArray()
        {
            ByteArray ba;
            if (GetCmd)
            {
                ba = new ByteArray(8);
                ba.append_s32_BE(pos);
                ba.append_s32_BE(len);
                return ba;
            }
            ba = new ByteArray(9 + cmd.Length + len);
            ba.append_u8((byte)cmd.Length);
            ba.append_Bytes(cmd);
            ba.append_s32_BE(pos);
            ba.append_s32_BE(len);
            byte[] buf = new byte[len];
            for (int i = 0; i < len;i++ )
            {
                buf[i] = d[pos + i];
            }
            ba.append_Bytes(ba.counter, buf, len);
            return ba;
        }
        /// <summary>
        /// Calling this switches toByteArray to the 8-byte read request, and SetCMD switches it
        /// back, so the order of these calls decides what gets sent.
        /// </summary>
        public override byte GetCMD()
        {
            GetCmd = true;
            return 71;
        }

        public override byte SetCMD()
        {
            GetCmd = false;
            return 72;
        }
        public override bool HasPin()
        {
            return true;
        }
        public int pos;
        public int len;
        public bool GetCmd = false;
        public byte[] d = new byte[76800];
        public byte[] cmd = new byte[0];
    }
	[DevExpress.Xpo.NonPersistentAttribute]
	public class TFTScreenSet : QUADETOR.Structures.CMstructure
	{
        public TFTScreenSet() { }
        public TFTScreenSet(DevExpress.Xpo.Session session) : base(session) { }

        public TFTScreenSet(ByteArray ba)
        {
            fromByteArray(ba);
        }

        public void Set(int pos, int len)
        {
            this.pos = pos;
            this.len = len;
        }

        public override void fromByteArray(ByteArray ba)
        {
        }

        /// <summary>
        /// Always sends pos, len and the len bytes of d starting at pos, which exactly fills the 8
        /// + len capacity.
        /// </summary>
        public override ByteArray toByteArray()
        {
            ByteArray ba = new ByteArray(8 + len);
            byte[] buf = new byte[len];
            for (int i = 0; i < len; i++)
            {
                buf[i] = d[pos + i];
            }
            ba.append_s32_BE(pos);
            ba.append_s32_BE(len);
            ba.append_Bytes(buf);
            return ba;
        }

        public override byte GetCMD()
        {
            return 71;
        }

        public override byte SetCMD()
        {
            return 72;
        }
        public override bool HasPin()
        {
            return false;
        }
        public int pos;
        public int len;
        public byte[] d = new byte[76800];
    }
    [DevExpress.Xpo.NonPersistentAttribute]
    public class GLCDScreenGet : QUADETOR.Structures.CMstructure
    {
        public GLCDScreenGet() { }
        public GLCDScreenGet(DevExpress.Xpo.Session session) : base(session) { }

        public GLCDScreenGet(ByteArray ba)
        {
            fromByteArray(ba);
        }

        public void Set(int pos, int len)
        {
            this.pos = pos;
            this.len = len;
        }

        /// <summary>
        /// Ignores pos and len and always reads 6400 bytes, turning each bit, most significant
        /// first, into one 0-or-1 byte of d: 6400 × 8 = 51200 entries. For buf[0] = 160 (bits 128
        /// and 32), d[0] and d[2] become 1 and d[1] and d[3] to d[7] become 0.
        /// </summary>
        public override void fromByteArray(ByteArray ba)
        {
            byte[] buf = ba.read_Bytes(6400);
            for (int i = 0; i < 6400; i++ )
            {
                d[i * 8 + 7] = (byte)(((buf[i] & 1) != 0) ? 1 : 0);
                d[i * 8 + 6] = (byte)(((buf[i] & 2) != 0) ? 1 : 0);
                d[i * 8 + 5] = (byte)(((buf[i] & 4) != 0) ? 1 : 0);
                d[i * 8 + 4] = (byte)(((buf[i] & 8) != 0) ? 1 : 0);
                d[i * 8 + 3] = (byte)(((buf[i] & 16) != 0) ? 1 : 0);
                d[i * 8 + 2] = (byte)(((buf[i] & 32) != 0) ? 1 : 0);
                d[i * 8 + 1] = (byte)(((buf[i] & 64) != 0) ? 1 : 0);
                d[i * 8 + 0] = (byte)(((buf[i] & 128) != 0) ? 1 : 0);
            }
        }

        /// <summary>
        /// The request carries only pos and len as signed big-endian 32-bit values, even though the
        /// reply is always read as a full 6400-byte bitmap.
        /// </summary>
        public override ByteArray toByteArray()
        {
            ByteArray ba;
            ba = new ByteArray(8);
            ba.append_s32_BE(pos);
            ba.append_s32_BE(len);
            return ba;
        }
        public override byte GetCMD()
        {
            return 71;
        }

        public override byte SetCMD()
        {
            return 72;
        }
        public override bool HasPin()
        {
            return false;
        }
        public int pos;
        public int len;
        public byte[] d = new byte[51200];
    }

}
