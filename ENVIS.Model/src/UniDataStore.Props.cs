using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

namespace ENVIS.Model
{
	public abstract partial class UniDataStore
	{
		#region quantities of universal archives
		/// <summary>Row types of the packs of one archive of a record (in the range when given).</summary>
		public Type[] GetTypes(SmpMeasNameDB rec, byte arch, DateRange range)
		{
			var types = new List<Type>();
			foreach (var uad in GetArchDefs(rec, arch, range))
			{
				Type t = uad.CreateType();
				if (t != null && !types.Contains(t))
					types.Add(t);
			}
			return types.ToArray();
		}

		public Type[] GetTypes(SmpMeasNameDB rec, byte arch)
		{
			return GetTypes(rec, arch, null);
		}

		/// <summary>The quantity of that name in any of the row types; null when none has it.</summary>
		public PropDescMulty GetProperty(string name, Type[] types)
		{
			return GetProperty(name, null, types);
		}

		/// <summary>The quantity of that name (and unit, when given) in any of the row types.</summary>
		public PropDescMulty GetProperty(string name, string unit, Type[] types)
		{
			PropDescMulty ret = null;
			if (types == null)
				return null;
			foreach (Type t in types)
			{
				PropertyDescEx p = PropertyDescEx.GetByName(name, t);
				if (p == null || (unit != null && p.QuantityAtribute != null && p.QuantityAtribute.unit != unit))
					continue;
				if (ret == null)
					ret = new PropDescMulty(p);
				else
					ret.Props.Add(p);
			}
			return ret;
		}

		/// <summary>Quantity name relative to refName, in percent of limit, over the row types; null when none has both.</summary>
		public PropDescMulty GetPropertyPerc(Type[] types, string unit, float limit, string name, string refName)
		{
			PropDescMulty ret = null;
			if (types == null)
				return null;
			foreach (Type t in types)
			{
				PropertyDescEx p = PropertyDescEx.GetByNamePerc(t, unit, limit, name, refName);
				if (p == null)
					continue;
				if (ret == null)
					ret = new PropDescMulty(p);
				else
					ret.Props.Add(p);
			}
			return ret;
		}

		public PropDescMulty GetProperty(string name, SmpMeasNameDB rec, byte arch, DateRange range)
		{
			return GetProperty(name, GetTypes(rec, arch, range));
		}

		/// <summary>Every quantity of one archive of a record, grouped by name and unit over its row types.</summary>
		public List<PropDescMulty> GetProperties(SmpMeasNameDB rec, byte arch, DateRange range, bool showStatic)
		{
			var list = new List<PropDescMulty>();
			foreach (Type t in GetTypes(rec, arch, range))
				PropDescMulty.AddList(PropertyDescEx.GetProperties(t, null), list, showStatic);
			return list;
		}

		/// <summary>The selected quantities (see GetPropNames) of one archive of a record that its row types hold; null when no selection was made (all quantities).</summary>
		public List<PropertyDescEx> GetProperties(string[] Props, byte arch, SmpMeasNameDB rec, DateRange range, bool includeHidden)
		{
			if (Props == null)
				return null;
			var types = GetTypes(rec, arch, range);
			var ret = new List<PropertyDescEx>();
			foreach (string name in GetPropNames(Props, arch, rec.Id))
			{
				var p = GetProperty(name, types);
				if (p != null && (includeHidden || p.QuantityAtribute == null || p.QuantityAtribute.DataType != DataTypeEnum.HiddenData))
					ret.Add(p);
			}
			return ret;
		}

		/// <summary>
		/// Archives of selected quantities. A selected quantity is written as its archive number,
		/// '\r' and its property name, followed by further '\r'-separated fields (unit, group...).
		/// </summary>
		public static SmpArchiveTypes[] GetArchsByNames(string[] Props)
		{
			var ret = new List<SmpArchiveTypes>();
			if (Props == null)
				return ret.ToArray();
			foreach (string p in Props)
			{
				if (p == null)
					continue;
				string[] f = p.Split('\r');
				if (byte.TryParse(f[0], out byte a) && !ret.Contains((SmpArchiveTypes)a))
					ret.Add((SmpArchiveTypes)a);
			}
			return ret.ToArray();
		}

		/// <summary>Property names of the selected quantities of one archive (same for every record).</summary>
		public static List<string> GetPropNames(string[] Props, byte arch, int recId)
		{
			var ret = new List<string>();
			if (Props == null)
				return ret;
			string a = arch.ToString();
			foreach (string p in Props)
			{
				if (p == null)
					continue;
				string[] f = p.Split('\r');
				if (f.Length > 1 && f[0] == a && !ret.Contains(f[1]))
					ret.Add(f[1]);
			}
			return ret;
		}
		#endregion

		#region quantities of configurations and status
		/// <summary>
		/// One value of the configurations (archive 200) or device status (archive 201) of a
		/// record, named "group/item": read from the row's configuration or status.
		/// </summary>
		public class PropertyDescExCfgSummary : PropertyDescEx
		{
			public readonly string Group;
			public readonly string Item;
			readonly Type type;

			public PropertyDescExCfgSummary(string group, string item, Type type)
			{
				Group = group;
				Item = item;
				this.type = type ?? typeof(object);
				QuantityAtribute = new QuantityDescriptAttribute(item, "", group);
			}

			public override object GetValue(object objekt)
			{
				var row = objekt as UniArchiveBase;
				UniversalConfigs uc = row?.Tag is UniConfig c ? c.ToUniversalConfigs() : row?.Tag is UniStatus st ? st.ToUniversalConfigs() : null;
				return uc == null ? null : Find(uc, Group, Item);
			}

			internal static object Find(UniversalConfigs uc, string group, string item)
			{
				foreach (var g in uc.lInfoConfig)
					if (g.name == group)
						foreach (var d in g.lDataInfo)
							if (d.name == item)
								return d.val;
				return null;
			}

			public override string GetName() => Group + "/" + Item;
			public override Type GetReturnType() => type;
			public override Type GetBaseType() => typeof(UniArchiveBase);
			public override string ToString() => GetName();
		}

		private static Dictionary<string, PropertyDescExCfgSummary> Summary(IEnumerable<UniversalConfigs> all)
		{
			var ret = new Dictionary<string, PropertyDescExCfgSummary>();
			foreach (var uc in all)
				foreach (var g in uc.lInfoConfig)
					foreach (var d in g.lDataInfo)
					{
						string key = g.name + "/" + d.name;
						if (!ret.ContainsKey(key))
							ret.Add(key, new PropertyDescExCfgSummary(g.name, d.name, d.val?.GetType()));
					}
			return ret;
		}

		/// <summary>The values the configurations of the record (in the range) hold, by "group/item".</summary>
		public Dictionary<string, PropertyDescExCfgSummary> GetConfigProps(SmpMeasNameDB rec, DateRange range)
		{
			return Summary(GetConfs(rec, range, Session.DefaultSession).Select(c => c.ToUniversalConfigs()));
		}

		/// <summary>The values the device status entries of the record (in the range) hold, by "group/item".</summary>
		public Dictionary<string, PropertyDescExCfgSummary> GetStatusProps(SmpMeasNameDB rec, DateRange range)
		{
			return Summary(GetStatus(rec, range, Session.DefaultSession).Select(c => c.ToUniversalConfigs()));
		}
		#endregion
	}
}
