using DevExpress.Xpo;
using QUADETOR.Structures.Novar;
using QUADETOR.Structures;

namespace ENVIS.Model
{
    /// <summary>конфиг novar, дополнен Id для возможности использования в бд
    /// </summary>
    public class NovConfigDB : NovConfig
    {
        int _Id;

        public NovConfigDB(Session session) : base(session) { }
        public NovConfigDB(ByteArray data, Session session) : base(data, session) { }

        /// <summary>первичный id используемый в бд
        /// </summary>
        [Key(true)]
        public int Id { get => _Id; set => _Id = value; }

        /// <summary>CLVal, как массив байт для возможности хранения в базе данных
        /// </summary>
        public byte[] CLValB
        {
            get
            {
                if (CLVal == null)
                {
                    return null;
                }
                // The capacity is twice the element count; for example, 3 values give 6 bytes.
                ByteArray b = new ByteArray((ushort)(CLVal.Length * 2));
                // The counter is reset so that appending starts at offset 0.
                b.counter = 0;
                for (int i = 0; i < CLVal.Length; i++)
                {
                    b.append_s16_BE(CLVal[i]);
                }
                return b.bytes;
            }
            set
            {
                if (value != null)
                {
                    // An odd length drops the trailing byte; for example, 5 bytes give 2 shorts.
                    CLVal = new short[value.Length / 2];
                    ByteArray b = new ByteArray(value);
                    b.counter = 0;
                    for (int i = 0; i < CLVal.Length; i++)
                    {
                        CLVal[i] = b.read_s16_BE();
                    }
                }
                else
                {
                    CLVal = null;
                }
            }
        }

        /// <summary>RegPar, как массив байт для возможности хранения в базе данных
        /// </summary>
        public byte[] RegParB
        {
            get
            {
                // Only the first two entries are serialized, and fewer than two yields null.
                if (RegPar == null || RegPar.Length < 2)
                {
                    return null;
                }
                ByteArray b = new ByteArray();
                return (RegPar[0].toByteArray() + RegPar[1].toByteArray()).bytes;
            }
            set
            {
                // Null or short input leaves RegPar unchanged rather than clearing it.
                if (value == null || value.Length < 10)
                {
                    return;
                }

                ByteArray b = new ByteArray(value);
                b.counter = 0;
                RegPar = new NovRegParType[2];
                // Each entry is built from 5 bytes, and bytes past the first 10 are ignored.
                RegPar[0] = new NovRegParType(b.read_ByteArray(5));
                RegPar[1] = new NovRegParType(b.read_ByteArray(5));
            }
        }
    }
}
