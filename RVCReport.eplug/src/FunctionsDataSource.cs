namespace RVCReport.eplug
{
	/// <summary>
	/// Values of Setting.DataSource, the index of the data-source combo in SettingPanel: 0 is the
	/// main archive, 1 the PQ archive evaluated by EN 50160.
	/// </summary>
	public static class FunctionsDataSource
	{
		public const int RVC_EN_50160 = 1;
	}
}
