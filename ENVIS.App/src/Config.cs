namespace Config
{
	/// <summary>Indices of the default reports (the Default report submenu, keys F6 to F10).</summary>
	public static class Report
	{
		public const int Overall = 0;
		public const int SlowVariations = 1;
		public const int Flicker = 2;
		public const int DipOccurs = 3;
		public const int MaxUnbalance = 4;
	}
}
