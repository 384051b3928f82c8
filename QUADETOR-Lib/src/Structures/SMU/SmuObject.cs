/*
 * Holds a 64-byte record of two 32-byte text fields, objekt then measName, converted with
 * bytesToString and stringToBytes. Both methods rely on fixed field slots rather than on the
 * encoded length of the text.
 */
using QUADETOR.Types;

namespace QUADETOR.Structures.SMU
{
    public class SmuObject : QuadetorStructure
    {
        private string _objekt;
        private string _measName;

        public string objekt
        {
            get { return _objekt; }
            set { SetPropertyValue<string>("objekt", ref _objekt, value); }
        }
        public string measName
        {
            get { return _measName; }
            set { SetPropertyValue<string>("measName", ref _measName, value); }
        }

        public SmuObject(ByteArray structure)
        {
            fromByteArray(structure);
        }

        #region implementace abstraktnich metod
        public override void fromByteArray(ByteArray structure)
        {
            ByteArray.checkNullAndLength(structure, "SmuObject", 64);
            
			structure.counter = 0;
            
            // objekt comes from bytes 0–31, and measName from bytes 32–63.
            objekt = ByteArray.bytesToString(structure.read_ByteArray(32).bytes);
            measName = ByteArray.bytesToString(structure.read_ByteArray(32).bytes);
        }

        public override ByteArray toByteArray() {
            ByteArray structure = new ByteArray(64);
            
            structure.counter = 0;
            structure.append_ByteArray(ByteArray.stringToBytes(objekt));
            // Resetting the cursor to 32 puts measName in its fixed slot, however many bytes
            // objekt took, which is where the reader expects it.
            structure.counter = 32;
            structure.append_ByteArray(ByteArray.stringToBytes(measName));
            
            return structure;
        }
        #endregion
    }
}
