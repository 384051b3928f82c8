/*
 * Carries one raw six-byte value that is copied unchanged between a ByteArray and the JaltaroTarif
 * property. None of its contents are interpreted here, so reading and then writing a six-byte
 * value gives back the same bytes.
 */
using System.Windows.Forms;
using QUADETOR.Communication;


namespace QUADETOR.Structures.SMY_Z
{
    public class SmyzJaltaroTarif : QuadetorStructure
    {
        /////// PROPERTY//////
        private byte[] _JaltaroTarif;
        public byte[] JaltaroTarif
        {
            get { return _JaltaroTarif; }
            set { SetPropertyValue("JaltaroTarif", ref this._JaltaroTarif, value); }
        }
        ////////////////////

        public SmyzJaltaroTarif(ByteArray structure)
        {
            fromByteArray(structure);
        }

        public SmyzJaltaroTarif()
        {
        }

        public override void fromByteArray(ByteArray structure) //citu struktur
        {
            ByteArray.checkNullAndLength(structure, "SmyzJaltaroTarif", 6);
            // Reading starts at offset 0 and takes exactly six bytes. Any bytes after them are
            // ignored.
            structure.counter = 0;
            this.JaltaroTarif = new byte[6];
            this.JaltaroTarif = structure.read_ByteArray(6).bytes;
        }

        public override QUADETOR.Structures.ByteArray toByteArray() // zapis struktury
        {
            // The buffer size of 6 matches the read length, so the written record has the same
            // size that fromByteArray expects.
            ByteArray ba = new ByteArray(6);
            ba.counter = 0;


            // Writes whatever length JaltaroTarif holds; the 6-byte size is only checked when
            // reading.
            ba.append_ByteArray(this.JaltaroTarif);
           
            return ba;
        }
    }
}
