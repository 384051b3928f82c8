using System;
using DevExpress.Xpo;

namespace ENVIS.Model
{
	/// <summary>
	/// A named block of setting data with the time it was last changed. Each subclass is one
	/// table (database) or one folder (data file) named after the class.
	/// </summary>
	[NonPersistent]
	public abstract class SettingBase : XPLiteObject
	{
		[Key]
		public string Name;
		public byte[] Data;
		public DateTime Modified;

		protected SettingBase(Session session) : base(session) { }
	}

	/// <summary>Program settings kept with the data (quantity trees, report and export settings, filters).</summary>
	public class ENVISSettings : SettingBase
	{
		public ENVISSettings(Session session) : base(session) { }
	}

	/// <summary>State the program keeps with the data (e.g. what was done last).</summary>
	public class ENVISStatus : SettingBase
	{
		public ENVISStatus(Session session) : base(session) { }
	}

	/// <summary>Settings of an export plug-in, kept in an export configuration.</summary>
	public interface IExportSetting
	{
		/// <summary>Whether the other object holds the same settings.</summary>
		bool Compare(object obj);
		void LoadReg();
		void SaveReg();
	}

	/// <summary>Key of a device address: the address and the device it belongs to.</summary>
	public struct SmpDeviceUrlsKey
	{
		public string deviceUrl;
		public SmpIdentifyDB IdentifyId;
	}

	/// <summary>
	/// Licence check of plug-ins. This build has no licence source, so no plug-in is licensed and
	/// the limits of the unregistered version apply.
	/// </summary>
	public class VerifyPluginLicense
	{
		public bool isPluginLicensed(Type plugin)
		{
			return false;
		}
	}

	public static partial class PluginCollection
	{
		/// <summary>
		/// Plug-in kind of the plug-ins that offer no interface of their own (menu commands); also
		/// the type a library that failed to load is listed under.
		/// </summary>
		public interface NULLPLUGIN
		{
		}

		/// <summary>Kind the DevExpress user skins found among the plug-ins are filed under.</summary>
		public interface SkinBase
		{
		}
	}
}
