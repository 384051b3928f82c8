/*
 * Carries two text fields, a measurement name and an object name, in a 129-byte record whose first
 * byte is left for the structure size. Each string has a 32-byte slot. nazevMereni uses offsets 1
 * to 32 and objekt uses 33 to 64, and reading and writing use the same offsets.
 */
using System.Windows.Forms;
using QUADETOR.Communication;

namespace QUADETOR.Structures.SMY_Z
{
    public class SmyzNotebook : QuadetorStructure
    {
        /////// PROPERTY //////
        private string _objekt;
        public string objekt
        {
            get { return _objekt; }
            set { SetPropertyValue("objekt", ref this._objekt, value); }
        }
        private string _nazevMereni;
        public string nazevMereni
        {
            get { return _nazevMereni; }
            set { SetPropertyValue("nazevMereni", ref this._nazevMereni, value); }
        }
        ////////////////////

        public SmyzNotebook()
        {
        }


        public SmyzNotebook(ByteArray structure)
        {
            fromByteArray(structure);
        }


        public override void fromByteArray(ByteArray structure) //citu struktur
        {
            ByteArray.checkNullAndLength(structure, "SmyzNotebook", 129);
            structure.counter = 1; //1. byte je velikost struktury
            // nazevMereni comes before objekt in the data, even though the class declares objekt
            // first.
            this.nazevMereni = ByteArray.bytesToString(structure.read_ByteArray(32).bytes);
            this.objekt = ByteArray.bytesToString(structure.read_ByteArray(32).bytes);
            // A null decode result is replaced with "DEFAULT", so both properties are non-null
            // after reading.
            if (this.nazevMereni == null) this.nazevMereni = "DEFAULT";
            if (this.objekt == null) this.objekt = "DEFAULT";


        }

        public override QUADETOR.Structures.ByteArray toByteArray() // zapis struktury
        {
            ByteArray ba = new ByteArray(129);
            ba.counter = 1; //1 byte je velikost struktury
            ba.append_ByteArray(ByteArray.stringToBytes(this.nazevMereni));
            // The counter is set to 33 explicitly so that objekt always starts at its fixed slot,
            // whatever length the encoded name had.
            ba.counter = 33;
            ba.append_ByteArray(ByteArray.stringToBytes(this.objekt));

            return ba;
        }

    }
}
