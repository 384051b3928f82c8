using System.IO;

namespace ENVIS.App
{
	public partial class TestFunction
	{
		/// <summary>Reader over a binary dump, passed by reference to the field readers (ReadGuidOrNull, ReadInt32OrNull...).</summary>
		private struct DumpReader
		{
			public BinaryReader Reader;
		}
	}
}
