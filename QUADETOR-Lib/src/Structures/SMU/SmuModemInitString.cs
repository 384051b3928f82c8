/*
 * Maps a 32-byte text record to one string property and back. fromByteArray converts the whole
 * block with bytesToString, and toByteArray converts the string with stringToBytes into a new
 * 32-byte buffer after the setter has limited its length.
 */
using System;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMU
{
    public class SmuModemInitString : QuadetorStructure
    {
        private string _modemInitString;

        public SmuModemInitString(ByteArray structure)
        {
            fromByteArray(structure);
        }

        #region implementace abstraktnich metod
        public override void fromByteArray(ByteArray structure)
        {
            ByteArray.checkNullAndLength(structure, "SmuModemInitString", 32);
            
            structure.counter = 0;
            
            // The two arguments are start and end positions, the cursor and 32 past it, so the
            // whole 32-byte block from offset 0 becomes the text.
            modemInitString = ByteArray.bytesToString(
			    structure.read_ByteArray( 
				    structure.counter, 
				    (UInt16)(structure.counter + 32)).bytes);
        }
        #endregion

        public string modemInitString
        {
            get { return _modemInitString; }
            set 
            { 
                // Longer text is cut to 31 characters before it is stored, leaving room in the
                // 32-byte record for the terminating zero that toByteArray appends.
                if (value.Length > 31)
                {
                    value = value.Substring(0, 31);
                }
                // A null value would already have failed at value.Length. A 40-character value
                // arrives here as its first 31 characters.
                SetPropertyValue<string>("Value", ref _modemInitString, value);
            }
        }

        #region implementace abstraktnich metod
        public override ByteArray toByteArray()
        {
            ByteArray structure = new ByteArray(32);

            structure.counter = 0;
            
            structure.append_ByteArray(ByteArray.stringToBytes(modemInitString));
            
            return structure;
        }
        #endregion
    }
}
