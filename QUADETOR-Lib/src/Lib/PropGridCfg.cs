using System;

using System.Xml.Serialization;
using QUADETOR.Lib.DT;

namespace QUADETOR.Lib
{
	/// <summary>
	/// Class for grouping of all configurations which will be used in Property Grids.
	/// </summary>
	/// <remarks>
	/// All properties which will be used as parameters in QUADETORSoft should be collected within types returned by Ntypes property.
	/// Other types should not be added.
	/// All required grouping can be done within these types.
	/// </remarks>
	public abstract class PropGridCfg
    {
		/// <summary>
		/// Return array of properties and field grouped by types.
		/// </summary>
		public static Type[] Ntypes => new Type[] {typeof(Energy4QReportSetting),
													typeof(Energy2QReportSetting),
													typeof(EnergyCostAndConsumptionSetting),
													typeof(EnergyUsageByRecordSetting),
													typeof(HarmonicsSetting),
													typeof(HarmonicsSetting),
													typeof(OscilogramSetting),
													typeof(PFCAlarmsReportSettings),
													typeof(DeviceCommReportSetting),
													typeof(EN61000_2_4Setting)};

    }
}
