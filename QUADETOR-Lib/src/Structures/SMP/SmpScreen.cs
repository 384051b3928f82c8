/*
 * Holds a screen image as raw bytes, 1600 per received piece, and lets AddData join three pieces
 * into one 4800-byte buffer.
 */
using System;

namespace QUADETOR.Structures.SMP
{
	[DevExpress.Xpo.NonPersistentAttribute]
	public class SmpScreen : QuadetorStructure
	{
		public SmpScreen(ByteArray structure)
		{
			fromByteArray(structure);
		}

		public byte[] data;

		/// <summary>
		/// The first two bytes hold the index, high byte first: 300 is stored as 1 and 44.
		/// </summary>
		public int ScreenIndex
		{
			get
			{
				return ((int)(data[0]) * 256 + (int)(data[1]));
			}

			set
			{
				data[0] = (byte)(value / 256);
				data[1] = (byte)(value % 256);
			}
		}
		public int Button
		{
			set
			{
				data[2] = (byte)value;
			}
		}

		/// <summary>
		/// index picks the 1600-byte slot, so only 0, 1 and 2 fit in 4800 bytes. Array.Resize keeps
		/// the bytes already present.
		/// </summary>
		public void AddData(SmpScreen source, int index)
		{
			Array.Resize(ref data, 4800);
			Array.Copy(source.data, 0, data, 1600 * index, 1600);
		}

		public override void fromByteArray(ByteArray structure)
		{
			data = new byte[4800];
			data = structure.read_ByteArray((ushort)1600).bytes;
		}

		public override ByteArray toByteArray()
		{
			throw new NotImplementedException("");
		}
	}
}
