using System.IO;

namespace ENVIS.App
{
	public partial class TestFunction
	{
		/// <summary>Reader over a binary dump, passed by reference to the field readers (fq, fr...).</summary>
		private struct bq
		{
			public BinaryReader sw;
		}
	}
}
