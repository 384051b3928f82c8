/*
 * Holds report settings (three float limits and a set of flags) and stores them under a key
 * through RegENVIS before handing the same key to the PageSetup base for its own values. Both
 * constructors call Load, so every instance starts filled from stored values or, with no key, from
 * fixed values.
 */
using System.Xml.Serialization;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Lib;

namespace RCMReport.eplug
{
	/// <summary>
	/// XmlSerializer needs the public parameterless constructor below, and the XmlRoot namespace
	/// applies when an instance is serialized.
	/// </summary>
	[XmlRoot(Namespace = "RCMReport")]
	public class Setting : PageSetup
	{
		public float WarningLimit;

		public float CriticalLimit;

		public float LowLimit;

		public bool Warning;

		public bool Critical;

		public bool Low;

		public bool Percent;

		public bool UseSavedLimits;

		public bool HideOK;

		public bool DetailedSummary;

		public bool Details;

		public bool CalcFromMax;

		public bool IPEc;

		public Setting(string key)
		{
			Load(key);
		}

		public Setting()
		{
			Load(null);
		}

		/// <summary>
		/// With a null key nothing is written, not even by the base class. Flags are stored as the
		/// integers 1 or 0.
		/// </summary>
		public override void Save(string key)
		{
			if (key != null)
			{
				RegENVIS.writeFloat(key, "WarningLimit", WarningLimit);
				RegENVIS.writeFloat(key, "CriticalLimit", CriticalLimit);
				RegENVIS.writeFloat(key, "LowLimit", LowLimit);
				RegENVIS.writeInt(key, "Warning", Warning ? 1 : 0);
				RegENVIS.writeInt(key, "Critical", Critical ? 1 : 0);
				RegENVIS.writeInt(key, "Low", Low ? 1 : 0);
				RegENVIS.writeInt(key, "Percent", Percent ? 1 : 0);
				RegENVIS.writeInt(key, "UseSavedLimits", UseSavedLimits ? 1 : 0);
				RegENVIS.writeInt(key, "HideOK", HideOK ? 1 : 0);
				RegENVIS.writeInt(key, "DetailedSummary", DetailedSummary ? 1 : 0);
				RegENVIS.writeInt(key, "Details", Details ? 1 : 0);
				RegENVIS.writeInt(key, "CalcFromMax", CalcFromMax ? 1 : 0);
				RegENVIS.writeInt(key, "IPEc", IPEc ? 1 : 0);
				base.Save(key);
			}
		}

		/// <summary>
		/// A null key takes the fixed values below and reads nothing. Stored flags count as true
		/// only when the integer is exactly 1, so any other value gives false.
		/// </summary>
		public override void Load(string key)
		{
			if (key == null)
			{
				LowLimit = 5f;
				WarningLimit = 100f;
				CriticalLimit = 200f;
				Warning = true;
				Critical = true;
				Low = true;
				Percent = false;
				UseSavedLimits = true;
				DetailedSummary = true;
				Details = true;
				HideOK = false;
				CalcFromMax = false;
				IPEc = false;
			}
			else
			{
				LowLimit = RegENVIS.Read(key, "LowLimit", 5f);
				WarningLimit = RegENVIS.Read(key, "WarningLimit", 100f);
				CriticalLimit = RegENVIS.Read(key, "CriticalLimit", 200f);
				Warning = RegENVIS.Read(key, "Warning", 1) == 1;
				Critical = RegENVIS.Read(key, "Critical", 1) == 1;
				Low = RegENVIS.Read(key, "Low", 1) == 1;
				Percent = RegENVIS.Read(key, "Percent", 0) == 1;
				UseSavedLimits = RegENVIS.Read(key, "UseSavedLimits", 1) == 1;
				HideOK = RegENVIS.Read(key, "HideOK", 1) == 1;
				DetailedSummary = RegENVIS.Read(key, "DetailedSummary", 1) == 1;
				Details = RegENVIS.Read(key, "Details", 1) == 1;
				CalcFromMax = RegENVIS.Read(key, "CalcFromMax", 0) == 1;
				IPEc = RegENVIS.Read(key, "IPEc", 0) == 1;
			}
            // Runs after either branch, so the base class always gets the same key, null included.
            base.Load(key);
		}
	}
}
