/*
 * Holds RVC report settings: summary and detail flags, a data source choice, and stationary and
 * maximum limits for each report interval. These are read from and written to the registry through
 * RegENVIS, and they can also be serialized to XML. Setting.Load rebuilds six limits, and each one
 * reads values under key\Limits whose names end with its interval value. A null key gives the
 * built-in defaults instead.
 */
using System.Xml.Serialization;
using QUADETOR.Structures;
using QUADETOR.Lib;
using QUADETOR.GUILib.TT.Reports;

namespace RVCReport.eplug
{
	public class RVCLimit
	{
		[XmlIgnore]
		public ReportInterval Interval;
		[XmlIgnore]
		public ReportInterval IntervalT { get { return Interval; } }
		[XmlIgnore]
		public int StationaryT { get { return Stationary;} set{Stationary = value;} }
		[XmlIgnore]
		public int MaximumT { get { return Maximum; } set { Maximum = value; } }

		/// <summary>
		/// XML stores the interval as its enum value. A null Interval is written as Year, and
		/// setting the value looks up the matching ReportInterval again.
		/// </summary>
		public ReportIntervalEnum IntervalSer
		{
			get
			{
				if (Interval != null) { return Interval.Value; }
				return ReportIntervalEnum.Year;
			}
			set
			{ 
				Interval = ReportInterval.GetByValue(value); 
			} 
		}
		public int Stationary;
		public int Maximum;

		public RVCLimit() { }
		public RVCLimit(ReportInterval interval, string key, int defStationary, int defMaximum)
		{
			Interval = interval;
			Load(key, defStationary, defMaximum);
		}

		/// <summary>
		/// Interval must be assigned before this is called with a non-null key, because the
		/// registry value names are built from Interval.Value.
		/// </summary>
		public void Load(string key, int defStationary, int defMaximum)
		{
			if (key == null)
			{
				Stationary = defStationary;
				Maximum = defMaximum;
			}
			else
			{
				Stationary = RegENVIS.Read(key + @"\Limits", "Stationary" + Interval.Value, defStationary);
				Maximum = RegENVIS.Read(key + @"\Limits", "Maximum" + Interval.Value, defMaximum);
			}
		}
		public void Save(string key)
		{
			RegENVIS.writeInt(key + @"\Limits", "Stationary" + Interval.Value, Stationary);
			RegENVIS.writeInt(key + @"\Limits", "Maximum" + Interval.Value, Maximum);
		}

	}

	[XmlRootAttribute(Namespace="RVCReport")]
	public class Setting : PageSetup
	{
		public bool Summary;
		public bool Details;
		public int DataSource;
		public RVCLimit[] Limits;

		public Setting() { Load(null); }
		public Setting(string key) { Load(key); }

		public override void Save(string key)
		{
			// A null key writes nothing at all, not even the base settings.
			if (key == null) { return; }
			RegENVIS.writeInt(key, "Summary", Summary ? 1 : 0);
			RegENVIS.writeInt(key, "Details", Details ? 1 : 0);
			RegENVIS.writeInt(key, "DataSource", DataSource);
			if (Limits != null)
			{
				foreach (RVCLimit r in Limits)
				{ r.Save(key); }
			}
			base.Save(key);
		}
		public override void Load(string key)
		{
			// Limits is replaced on every Load. Default values fall from 4000 for Year to 1 for
			// Hour.
			Limits = new RVCLimit[]
			{	new RVCLimit(ReportInterval.Year, key, 4000, 4000),
				new RVCLimit(ReportInterval.Quarter, key, 1200, 1200),
				new RVCLimit(ReportInterval.Month, key, 500, 500),
				new RVCLimit(ReportInterval.Week, key, 150, 150),
				new RVCLimit(ReportInterval.Day, key, 24, 24),
				new RVCLimit(ReportInterval.Hour, key, 1, 1)
			};

			if (key == null)
			{
				Summary = Details = true;
				DataSource = 1;
			}
			else
			{
				Summary = RegENVIS.Read(key, "Summary", 1) == 1;
				Details = RegENVIS.Read(key, "Details", 1) == 1;
				DataSource = RegENVIS.Read(key, "DataSource", 1);
			}
			base.Load(key);
		}
		public override void CheckAndFix()
		{
			// Only 0 and 1 are kept; any other value is reset to 1, which is also the load
			// default.
			if(DataSource < 0 || DataSource > 1) { DataSource = 1; }
		}
	}
}
