/*
 * Converts an 8-byte record of six raw bytes and one 16-bit interval to and from a buffer.
 * fromByteArray reads both fields in order from offset 0 through the setters, and toByteArray
 * writes them back in the same order.
 */
using System;

using QUADETOR.Types;

namespace QUADETOR.Structures.SMU
{
	public class SmuJaltaroTarif: QuadetorStructure
	{
		
		private byte[] _et;
		private ushort _interval;

		public SmuJaltaroTarif(ByteArray structure)
        {
            fromByteArray(structure);
        }

        #region implementace abstraktnich metod
        public override void fromByteArray(ByteArray structure)
        {
            ByteArray.checkNullAndLength(structure, "SmuElmertarif", 8);

            structure.counter = 0;

            et = new byte[6];
            // et becomes the six bytes at offsets 0–5, kept as an array with no interpretation.
            et = structure.read_ByteArray(6).bytes;
            // interval sits at bytes 6–7 and is read and written with the plain u16 calls, not the
            // big-endian ones used in other records.
            interval = structure.read_u16();
        }
        #endregion
        public byte[] et
        {
            get { return _et; }
            set { SetPropertyValue<byte[]>("et", ref _et, value); }
        }
        public ushort interval
        {
            get { return _interval; }
            set { SetPropertyValue<UInt16>("interval", ref _interval, value); }
        }

        #region implementace abstraktnich metod
        public override ByteArray toByteArray()
        {
            ByteArray structure = new ByteArray(8);

            structure.counter = 0;

            structure.append_ByteArray(et);
            structure.append_u16(interval);
            return structure;
        }
        #endregion
	}
}
