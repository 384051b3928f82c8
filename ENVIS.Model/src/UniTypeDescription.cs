using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml.Serialization;
using DevExpress.Xpo;
using log4net;
using QUADETOR.Structures;
using QUADETOR.Lib;
using QUADETOR.Types;

namespace ENVIS.Model
{
	/// <summary>
	/// Layout of the rows of a universal archive: an 8-byte big-endian time followed by the
	/// properties in Props order. Equal descriptions share one row type, emitted at run time as a
	/// subclass of UniArchiveBase whose fields are the properties (see UniPropDesc.CreateProperty).
	/// </summary>
	public class UniTypeDescription
	{
		public static readonly ILog Log = LogManager.GetLogger(typeof(UniTypeDescription));
		public static readonly XmlSerializer formatter = new XmlSerializer(typeof(UniTypeDescription), new Type[] { typeof(UniPropDesc), typeof(VirtualPropDesc) });

		public List<PropDesc> Props = new List<PropDesc>();
		/// <summary>Bytes a device record carries before the row data (left out when stored).</summary>
		public int RemBytes;
		/// <summary>Row length in bytes; 0 until CheckProps or the row type sets it.</summary>
		[XmlIgnore]
		public int Len;
		/// <summary>Source values virtual properties read, filled while the row type is built.</summary>
		[XmlIgnore]
		public List<SrcProp> VirtProps = new List<SrcProp>();
		[XmlIgnore]
		public FieldBuilder srcFld, descFld;

		[XmlIgnore]
		private List<(UniPropDesc prop, FieldInfo field)> fields;
		[XmlIgnore]
		private Type typ;

		public UniTypeDescription() { }

		/// <summary>Voltage and current channels of the device hardware the description was made for.</summary>
		[XmlIgnore]
		public int HW_U, HW_I;

		/// <summary>
		/// The row description of one archive of a universal device, from the fields the device
		/// reports for it (those marked for recording). The record header before the time (Length,
		/// Sum, AId, Ecc) is counted in RemBytes and left out with the time, which every row keeps
		/// as its first 8 bytes.
		/// </summary>
		public UniTypeDescription(List<UniversalConfigs.InfoArchiveD> lad, List<UniversalConfigs.InfoArchiveC> lac, int ic, EArchiveType at, int hwU, int hwI)
		{
			HW_U = hwU;
			HW_I = hwI;
			var fields = new List<(string name, UniPropDesc p, int len)>();
			foreach (var dd in lad)
			{
				if (dd.ic != ic || !dd.zapis)
					continue;
				if (dd.ac == null)
					dd.ac = lac.FirstOrDefault(a => a.idx == ic);
				if (dd.ac == null)
					continue;
				Type tt;
				int tlen, n = 0;
				switch (dd.typ)
				{
					case UniversalConfigs.Etyp.ET_s8: tlen = 1; tt = typeof(sbyte); break;
					case UniversalConfigs.Etyp.ET_u8: tlen = 1; tt = typeof(byte); break;
					case UniversalConfigs.Etyp.ET_s16: tlen = 2; tt = typeof(short); break;
					case UniversalConfigs.Etyp.ET_u16: tlen = 2; tt = typeof(ushort); break;
					case UniversalConfigs.Etyp.ET_s32: tlen = 4; tt = typeof(int); break;
					case UniversalConfigs.Etyp.ET_u32: tlen = 4; tt = typeof(uint); break;
					case UniversalConfigs.Etyp.ET_s64: tlen = 8; tt = typeof(long); break;
					case UniversalConfigs.Etyp.ET_u64: tlen = 8; tt = typeof(ulong); break;
					case UniversalConfigs.Etyp.ET_float: tlen = 4; tt = typeof(float); break;
					case UniversalConfigs.Etyp.ET_double: tlen = 8; tt = typeof(double); break;
					case UniversalConfigs.Etyp.ET_datetime: tlen = 8; tt = typeof(DateTime); break;
					case UniversalConfigs.Etyp.ET_u8Array: n = dd.pb; tlen = n; tt = typeof(byte[]); break;
					case UniversalConfigs.Etyp.ET_s8Array: n = dd.pb; tlen = n; tt = typeof(sbyte[]); break;
					case UniversalConfigs.Etyp.ET_string: n = dd.pb; tlen = n; tt = typeof(string); break;
					case UniversalConfigs.Etyp.ET_u16Array: n = dd.pb; tlen = n * 2; tt = typeof(ushort[]); break;
					case UniversalConfigs.Etyp.ET_s16Array: n = dd.pb; tlen = n * 2; tt = typeof(short[]); break;
					case UniversalConfigs.Etyp.ET_u32Array: n = dd.pb; tlen = n * 4; tt = typeof(uint[]); break;
					case UniversalConfigs.Etyp.ET_s32Array: n = dd.pb; tlen = n * 4; tt = typeof(int[]); break;
					case UniversalConfigs.Etyp.ET_floatArray: n = dd.pb; tlen = n * 4; tt = typeof(float[]); break;
					case UniversalConfigs.Etyp.ET_doubleArray: n = dd.pb; tlen = n * 8; tt = typeof(double[]); break;
					default: continue;
				}
				string sub = null;
				if (dd.info1 == 0)
					sub = dd.info2 == 1 ? "avg" : dd.info2 == 2 ? "min" : dd.info2 == 3 ? "max" : null;
				// A field of the archive's own group (subgroup 0, also of a part of it that gives its
				// fields another unit) carries no group name (the readers take "Type", "Phase", "Max",
				// "Sample Rate", "Skip"); a subgroup names its fields.
				string grp = dd.ac.idxs == 0 ? null : dd.ac.name;
				var p = new UniPropDesc(tt, dd.name, dd.ac.unit, grp, sub, dd.ac.k, DataTypeEnum.Normal, (byte)dd.info1, (byte)dd.info2, (ushort)n) { BigEndian = true };
				fields.Add((dd.name, p, tlen));
			}
			// The header fields up to and including Time, in the layouts the devices write.
			string[][] headers = {
				new[] { "Length", "Sum", "AId", "Ecc", "Time" },
				new[] { "Length", "Sum", "AId", "Time" },
				new[] { "Length", "Sum", "Time" },
			};
			int skip = 0;
			foreach (var h in headers)
			{
				if (fields.Count > h.Length && h.Select((name, i) => fields[i].name == name).All(a => a))
				{
					skip = h.Length;
					break;
				}
			}
			if (skip == 0 && fields.Count > 2 && fields[0].p.Type == typeof(ushort) && fields[1].p.Type == typeof(DateTime))
				skip = 2;
			for (int i = 0; i < skip - 1; i++)
				RemBytes += fields[i].len;
			Props.AddRange(fields.Skip(skip).Select(a => (PropDesc)a.p));
			CheckProps();
		}

		/// <summary>
		/// Makes this the description of the device min/max record and returns that record: the
		/// read time, the two reset times (group "Reset Times") and, for each scalar value the
		/// device keeps, its maximum and minimum (subgroups "max"/"min") with the time each was
		/// reached (subgroups "max time"/"min time"), grouped by the device's config names.
		/// </summary>
		public ByteArray AddDataMinMax(DateTime time, DateTime resetU, DateTime resetP, UniversalConfigs min, UniversalConfigs max, UniversalConfigs minT, UniversalConfigs maxT)
		{
			var vals = new List<(UniPropDesc p, object v)>();
			vals.Add((new UniPropDesc(typeof(DateTime), "Reset U", "", "Reset Times") { BigEndian = true }, resetU));
			vals.Add((new UniPropDesc(typeof(DateTime), "Reset P", "", "Reset Times") { BigEndian = true }, resetP));
			AddMinMaxValues(vals, max, maxT, "max");
			AddMinMaxValues(vals, min, minT, "min");
			Props.AddRange(vals.Select(a => (PropDesc)a.p));
			CheckProps();
			ByteArray ba = new ByteArray(Len);
			ba.append_DateTime_BE(time);
			foreach (var (p, v) in vals)
				WriteValue(ba, p, v);
			return ba;
		}

		private static void AddMinMaxValues(List<(UniPropDesc p, object v)> vals, UniversalConfigs uc, UniversalConfigs ucT, string sub)
		{
			if (uc == null)
				return;
			for (int i = 0; i < uc.lInfoData.Count; i++)
			{
				var d = uc.lInfoData[i];
				Type tt = ScalarType(d.typ);
				if (tt == null || d.val == null)
					continue;
				string grp = uc.lInfoConfig.FirstOrDefault(c => c.idx == d.ic)?.name;
				vals.Add((new UniPropDesc(tt, d.name, "", grp, sub) { BigEndian = true }, Convert.ChangeType(d.val, tt)));
				var dt = ucT != null && i < ucT.lInfoData.Count ? ucT.lInfoData[i] : null;
				if (dt == null || dt.val == null || dt.name != d.name)
					continue;
				DateTime t;
				if (dt.val is DateTime dtv)
					t = dtv;
				else if (dt.typ == UniversalConfigs.Etyp.ET_u64 || dt.typ == UniversalConfigs.Etyp.ET_s64)
					t = QUADETORTime.milisecondsToTime(Convert.ToUInt64(dt.val));
				else if (dt.typ == UniversalConfigs.Etyp.ET_u32 || dt.typ == UniversalConfigs.Etyp.ET_s32)
					t = QUADETORTime.milisecondsToTime(Convert.ToUInt64(dt.val) * 1000);
				else
					continue;
				vals.Add((new UniPropDesc(typeof(DateTime), d.name, "", grp, sub + " time") { BigEndian = true }, t));
			}
		}

		private static Type ScalarType(UniversalConfigs.Etyp typ)
		{
			switch (typ)
			{
				case UniversalConfigs.Etyp.ET_s8: return typeof(sbyte);
				case UniversalConfigs.Etyp.ET_u8: return typeof(byte);
				case UniversalConfigs.Etyp.ET_s16: return typeof(short);
				case UniversalConfigs.Etyp.ET_u16: return typeof(ushort);
				case UniversalConfigs.Etyp.ET_s32: return typeof(int);
				case UniversalConfigs.Etyp.ET_u32: return typeof(uint);
				case UniversalConfigs.Etyp.ET_s64: return typeof(long);
				case UniversalConfigs.Etyp.ET_u64: return typeof(ulong);
				case UniversalConfigs.Etyp.ET_float: return typeof(float);
				case UniversalConfigs.Etyp.ET_double: return typeof(double);
				case UniversalConfigs.Etyp.ET_datetime: return typeof(DateTime);
				default: return null;
			}
		}

		/// <summary>
		/// The energy registers of an electricity-meter row are counters: they are marked as
		/// energy data, which the aggregation takes as the growth over each interval (UniAgregate,
		/// the Energy subtraction for electricity meters).
		/// </summary>
		public void ConvertJaltaroProps()
		{
			foreach (var p in Props)
				if (p != null && p.DataType == DataTypeEnum.Energy)
					p.DataType = DataTypeEnum.DataTypeIsEnergy;
		}

		#region serialization
		public static string Serialize(UniTypeDescription utd)
		{
			using (var sw = new StringWriter())
			{
				formatter.Serialize(sw, utd);
				return sw.ToString();
			}
		}

		/// <summary>Null for empty text; text that is no description throws (the error is logged).</summary>
		public static UniTypeDescription Deserialize(string xml)
		{
			if (string.IsNullOrEmpty(xml))
				return null;
			try
			{
				using (var sr = new StringReader(xml))
					return formatter.Deserialize(sr) as UniTypeDescription;
			}
			catch (Exception ex)
			{
				Log.Error("Archive definition can't be read", ex);
				throw;
			}
		}
		#endregion

		/// <summary>
		/// Sets the read and write methods of every property and the row length; false when a
		/// property has no type or a name used twice (the row type could not be built).
		/// </summary>
		public bool CheckProps()
		{
			int len = 8;
			bool ok = true;
			var names = new HashSet<string>();
			foreach (var p in Props)
			{
				if (p == null)
					continue;
				if (p is UniPropDesc u && u.Type == null)
				{
					Log.Error("Property '" + p.PropName + "' has no type");
					ok = false;
					continue;
				}
				if (p.PropName != null && !names.Add(p.PropName))
				{
					Log.Error("Property '" + p.PropName + "' is defined twice");
					ok = false;
				}
				len += p.GetLenAndSet();
			}
			Len = len;
			return ok;
		}

		/// <summary>Descriptions of the props the names select (all when names is null), in Props order.</summary>
		public List<PropDesc> GetSelectedProps(IEnumerable<string> names, object filter, object outPropsMove)
		{
			if (names == null)
				return Props.ToList();
			var set = new HashSet<string>(names);
			return Props.Where(p => p != null && (set.Contains(p.PropName) || set.Contains(p.PropName + "_C") || set.Contains(p.UserName))).ToList();
		}

		#region row type
		private static readonly object lockList = new object();
		private static readonly List<UniTypeDescription> CreatedList = new List<UniTypeDescription>();
		private static readonly Dictionary<Type, UniTypeDescription> ByType = new Dictionary<Type, UniTypeDescription>();
		/// <summary>Types defined in the module, also those whose formulas failed to compile (their names stay taken).</summary>
		private static int definedCount;
		private static ModuleBuilder mb;

		private static ModuleBuilder MB
		{
			get
			{
				if (mb == null)
				{
					var ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("ENVISUniArchives"), AssemblyBuilderAccess.Run);
					mb = ab.DefineDynamicModule("ENVISUniArchives");
				}
				return mb;
			}
		}

		/// <summary>The row type of this description, which takes the formula slots of the equal description already built.</summary>
		public Type Get()
		{
			VirtProps = GetEqualIfExist(out Type t).VirtProps;
			return t;
		}

		/// <summary>
		/// Returns the already known description equal to this one with its row type, or this one
		/// with a newly emitted type.
		/// </summary>
		public UniTypeDescription GetEqualIfExist(out Type typ)
		{
			lock (lockList)
			{
				foreach (var d in CreatedList)
				{
					if (d == this || d.DataEquals(this))
					{
						typ = d.typ;
						return d;
					}
				}
				this.typ = typ = this.Create(definedCount++);
				CreatedList.Add(this);
				ByType[typ] = this;
				return this;
			}
		}

		public bool DataEquals(UniTypeDescription o)
		{
			if (o == null || o.Props.Count != Props.Count)
				return false;
			for (int i = 0; i < Props.Count; i++)
			{
				PropDesc a = Props[i], b = o.Props[i];
				if (a == null || b == null)
				{
					if (a != b)
						return false;
				}
				else if (a.GetType() != b.GetType())
					return false;
				else if (a is VirtualPropDesc va)
				{
					var vb = (VirtualPropDesc)b;
					if (va.PropName != vb.PropName || va.Vzorec != vb.Vzorec || va.Unit != vb.Unit)
						return false;
				}
				else if (!a.Equals(b))
					return false;
			}
			return true;
		}

		private Type Create(int index)
		{
			this.CheckProps();
			TypeBuilder tb = MB.DefineType("ENVISUni" + index.ToString(), TypeAttributes.Public | TypeAttributes.Class, typeof(UniArchiveBase));
			tb.SetCustomAttribute(new CustomAttributeBuilder(typeof(NonPersistentAttribute).GetConstructor(Type.EmptyTypes), new object[0]));
			// The source rows and their value readers a virtual row is made with (VirtualRowCollection).
			srcFld = tb.DefineField("srcFld", typeof(QuadetorStructure[]), FieldAttributes.Public);
			descFld = tb.DefineField("descFld", typeof(MyPropDesc[]), FieldAttributes.Public);
			var names = new List<(UniPropDesc, string)>();
			foreach (var p in Props)
			{
				if (p == null)
					continue;
				FieldBuilder fb = p.CreateProperty(tb, Props);
				if (p is UniPropDesc u && fb != null)
					names.Add((u, fb.Name));
			}
			// A formula may read properties listed after it, so the formulas are compiled once all exist.
			foreach (var v in Props.OfType<VirtualPropDesc>())
				v.Compile(this, Props);
			Type[] sesArg = { typeof(Session) };
			ConstructorInfo baseCtor = typeof(UniArchiveBase).GetConstructor(sesArg);

			ConstructorBuilder c1 = tb.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, sesArg);
			ILGenerator il = c1.GetILGenerator();
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Call, baseCtor);
			il.Emit(OpCodes.Ret);

			MethodInfo fromBA = typeof(UniArchiveBase).GetMethod("fromByteArray", new Type[] { typeof(ByteArray) });
			ConstructorBuilder c2 = tb.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new Type[] { typeof(ByteArray), typeof(Session) });
			il = c2.GetILGenerator();
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_2);
			il.Emit(OpCodes.Call, baseCtor);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Callvirt, fromBA);
			il.Emit(OpCodes.Ret);

			// A row of a virtual device: its sources, their value readers and the time.
			ConstructorBuilder c3 = tb.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new Type[] { typeof(QuadetorStructure[]), typeof(MyPropDesc[]), typeof(DateTime), typeof(Session) });
			il = c3.GetILGenerator();
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_S, (byte)4);
			il.Emit(OpCodes.Call, baseCtor);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Stfld, srcFld);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_2);
			il.Emit(OpCodes.Stfld, descFld);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_3);
			il.Emit(OpCodes.Stfld, typeof(UniArchiveBase).GetField("Time"));
			il.Emit(OpCodes.Ret);

			// A device row with the sources its virtual quantities read.
			ConstructorBuilder c4 = tb.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new Type[] { typeof(ByteArray), typeof(QuadetorStructure[]), typeof(MyPropDesc[]), typeof(Session) });
			il = c4.GetILGenerator();
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_S, (byte)4);
			il.Emit(OpCodes.Call, baseCtor);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_2);
			il.Emit(OpCodes.Stfld, srcFld);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_3);
			il.Emit(OpCodes.Stfld, descFld);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Callvirt, fromBA);
			il.Emit(OpCodes.Ret);

			MethodAttributes ov = MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.HideBySig;
			MethodBuilder m = tb.DefineMethod("fromByteArray", ov, null, new Type[] { typeof(ByteArray) });
			il = m.GetILGenerator();
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Call, typeof(UniTypeDescription).GetMethod(nameof(ReadFields), BindingFlags.Public | BindingFlags.Static));
			il.Emit(OpCodes.Ret);
			tb.DefineMethodOverride(m, fromBA);

			MethodInfo toBA = typeof(UniArchiveBase).GetMethod("toByteArray", Type.EmptyTypes);
			m = tb.DefineMethod("toByteArray", ov, typeof(ByteArray), Type.EmptyTypes);
			il = m.GetILGenerator();
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Call, typeof(UniTypeDescription).GetMethod(nameof(WriteFields), BindingFlags.Public | BindingFlags.Static));
			il.Emit(OpCodes.Ret);
			tb.DefineMethodOverride(m, toBA);

			MethodInfo getLen = typeof(UniArchiveBase).GetMethod("GetLen", Type.EmptyTypes);
			m = tb.DefineMethod("GetLen", ov, typeof(int), Type.EmptyTypes);
			il = m.GetILGenerator();
			il.Emit(OpCodes.Ldc_I4, this.Len);
			il.Emit(OpCodes.Ret);
			tb.DefineMethodOverride(m, getLen);

			Type t = tb.CreateType();
			this.fields = names.Select(a => (a.Item1, (FieldInfo)t.GetField(a.Item2))).ToList();
			return t;
		}

		private static UniTypeDescription Of(UniArchiveBase obj)
		{
			lock (lockList)
				return ByType.TryGetValue(obj.GetType(), out var d) ? d : null;
		}

		/// <summary>Reads the row from the bytes: the time, then each property in order.</summary>
		public static void ReadFields(UniArchiveBase obj, ByteArray ba)
		{
			ba.counter = 0;
			obj.Time = ba.read_DateTime_BE();
			var d = Of(obj);
			if (d == null)
				return;
			foreach (var (p, f) in d.fields)
				f.SetValue(obj, ReadValue(ba, p));
		}

		/// <summary>The row as bytes, in the layout ReadFields reads.</summary>
		public static ByteArray WriteFields(UniArchiveBase obj)
		{
			var d = Of(obj);
			ByteArray ba = new ByteArray(d == null ? 8 : d.Len);
			ba.append_DateTime_BE(obj.Time);
			if (d != null)
				foreach (var (p, f) in d.fields)
					WriteValue(ba, p, f.GetValue(obj));
			return ba;
		}

		private static object ReadValue(ByteArray ba, UniPropDesc p)
		{
			Type t = p.Type;
			bool be = p.BigEndian;
			if (t.IsArray || t == typeof(byte[]))
				return ba.read_Bytes(p.lenBytes);
			if (t == typeof(string))
				return ba.read_String(p.lenBytes);
			if (t == typeof(bool)) return ba.read_bool();
			if (t == typeof(byte)) return ba.read_u8();
			if (t == typeof(sbyte)) return ba.read_s8();
			if (t == typeof(ushort)) return be ? ba.read_u16_BE() : ba.read_u16();
			if (t == typeof(short)) return be ? ba.read_s16_BE() : ba.read_s16();
			if (t == typeof(uint)) return be ? ba.read_u32_BE() : ba.read_u32();
			if (t == typeof(int)) return be ? ba.read_s32_BE() : ba.read_s32();
			if (t == typeof(ulong)) return be ? ba.read_u64_BE() : ba.read_u64();
			if (t == typeof(long)) return be ? ba.read_s64_BE() : ba.read_s64();
			if (t == typeof(float)) return be ? ba.read_float_BE() : ba.read_float();
			if (t == typeof(double)) return be ? ba.read_double_BE() : ba.read_double();
			if (t == typeof(DateTime)) return be ? ba.read_DateTime_BE() : ba.read_DateTime();
			throw new Exception(String.Format("Type '{0}' is not supported!", t.Name));
		}

		private static void WriteValue(ByteArray ba, UniPropDesc p, object v)
		{
			Type t = p.Type;
			bool be = p.BigEndian;
			if (t.IsArray || t == typeof(byte[]))
			{
				byte[] b = new byte[p.lenBytes];
				if (v is byte[] src)
					Array.Copy(src, b, Math.Min(src.Length, b.Length));
				ba.append_Bytes(b);
			}
			else if (t == typeof(string)) ba.append_String((string)v ?? "", p.lenBytes);
			else if (t == typeof(bool)) ba.append_bool((bool)v);
			else if (t == typeof(byte)) ba.append_u8((byte)v);
			else if (t == typeof(sbyte)) ba.append_s8((sbyte)v);
			else if (t == typeof(ushort)) { if (be) ba.append_u16_BE((ushort)v); else ba.append_u16((ushort)v); }
			else if (t == typeof(short)) { if (be) ba.append_s16_BE((short)v); else ba.append_s16((short)v); }
			else if (t == typeof(uint)) { if (be) ba.append_u32_BE((uint)v); else ba.append_u32((uint)v); }
			else if (t == typeof(int)) { if (be) ba.append_s32_BE((int)v); else ba.append_s32((int)v); }
			else if (t == typeof(ulong)) { if (be) ba.append_u64_BE((ulong)v); else ba.append_u64((ulong)v); }
			else if (t == typeof(long)) { if (be) ba.append_s64_BE((long)v); else ba.append_s64((long)v); }
			else if (t == typeof(float)) { if (be) ba.append_float_BE((float)v); else ba.append_float((float)v); }
			else if (t == typeof(double)) { if (be) ba.append_double_BE((double)v); else ba.append_double((double)v); }
			else if (t == typeof(DateTime)) { if (be) ba.append_DateTime_BE((DateTime)v); else ba.append_DateTime((DateTime)v); }
			else
				throw new Exception(String.Format("Type '{0}' is not supported!", t.Name));
		}
		#endregion

		#region copy between row types
		/// <summary>A property of one row type with the same-named writable property of another.</summary>
		public class CopyPair
		{
			public PropertyDescriptor From;
			public PropertyDescriptor To;
		}

		/// <summary>Pairs the properties of two row types by name.</summary>
		public static List<CopyPair> CreateCopyPairs(List<PropertyDescEx> from, List<PropertyDescEx> to)
		{
			var ret = new List<CopyPair>();
			var dict = new Dictionary<string, PropertyDescriptor>();
			foreach (var p in to)
			{
				if (p.Props == null || p.Props.Length != 1 || p.Props[0].IsReadOnly)
					continue;
				dict[p.Props[0].Name] = p.Props[0];
			}
			foreach (var p in from)
			{
				if (p.Props == null || p.Props.Length != 1)
					continue;
				if (dict.TryGetValue(p.Props[0].Name, out var t) && t.PropertyType.IsAssignableFrom(p.Props[0].PropertyType))
					ret.Add(new CopyPair() { From = p.Props[0], To = t });
			}
			return ret;
		}

		/// <summary>Copies the time and the paired property values from one row to the other.</summary>
		public static void Copy(UniArchiveBase from, UniArchiveBase to, List<CopyPair> pairs)
		{
			to.Time = from.Time;
			to.Cfg = from.Cfg;
			if (pairs != null)
				foreach (var p in pairs)
					p.To.SetValue(to, p.From.GetValue(from));
		}
		#endregion
	}

	/// <summary>A property computed by the formula Vzorec from other properties of the row.</summary>
	public class VirtualPropDesc : PropDesc
	{
		/// <summary>Formula over other properties, named as 'Group/SubGroup_Name'.</summary>
		public string Vzorec;
		[XmlIgnore]
		public int[] ArrayIndexes;
		[XmlIgnore]
		public PropDesc[] UsedProps;
		[XmlIgnore]
		public int[] UsedPropsInds;

		public VirtualPropDesc() { }
		public VirtualPropDesc(string userName, string unit, string group, string subGroup = null, DataTypeEnum dataType = DataTypeEnum.Virtual) : base(userName, unit, group, subGroup)
		{
			this.DataType = dataType;
		}
		public VirtualPropDesc(string userName, string unit, string group, string subGroup, DataTypeEnum dataType, int[] arrayIndexes) : this(userName, unit, group, subGroup, dataType)
		{
			this.ArrayIndexes = arrayIndexes;
		}

		private PropertyBuilder pb;

		/// <summary>The read-only property, a float as the device's quantities (the dashboard takes them as float); its getter is emitted by Compile.</summary>
		public override FieldBuilder CreateProperty(TypeBuilder tb, List<PropDesc> sortedList)
		{
			retType = typeof(float);
			pb = tb.DefineProperty(PropName + "_C", PropertyAttributes.HasDefault, retType, null);
			MethodBuilder gb = tb.DefineMethod("get_" + PropName + "_C", getSetAttr, retType, Type.EmptyTypes);
			this.GetMethod = gb;
			pb.SetGetMethod(gb);
			pb.SetCustomAttribute(new CustomAttributeBuilder(QAtrC, new object[] { UserName, Unit, Group, SubGroup, DataType, false }));
			return null;
		}

		public override GetVal GetMSILVal(UniTypeDescription typeDesc, int index)
		{
			return new MethodVal(this.GetMethod);
		}

		/// <summary>
		/// Emits Vzorec as the getter. The formula: numbers (also hex, 0xF0), 'Name' of a quantity of
		/// the row (also a virtual one), 'N.Name' of source row N, 'N.Cfg.Field' of its settings and
		/// 'Cfg.Field' of the row's own, + - * / ^, parentheses and Sum, Avg, Max, Min4Q, Abs, Sqrt,
		/// CosFi, Bit(n;x), BitsMask(mask;x) with ';' between arguments; "sA;B" is the sum of the
		/// unquoted names A and B. A name the row lacks reads NaN.
		/// </summary>
		public void Compile(UniTypeDescription typeDesc, List<PropDesc> props)
		{
			var f = new Formula { s = Vzorec ?? "", il = ((MethodBuilder)this.GetMethod).GetILGenerator(), typeDesc = typeDesc, props = props };
			if (f.s.Length > 0 && f.s[0] == 's')
			{
				string[] names = f.s.Substring(1).Split(';');
				for (int i = 0; i < names.Length; i++)
				{
					f.To(f.Name(names[i]), typeof(double));
					if (i > 0)
						f.il.Emit(OpCodes.Add);
				}
			}
			else
				f.To(f.Sum(), typeof(double));
			f.il.Emit(OpCodes.Conv_R4);
			f.il.Emit(OpCodes.Ret);
			UsedProps = f.used.ToArray();
			if (f.usedSrcs != null)
				pb.SetCustomAttribute(new CustomAttributeBuilder(SourceAtrC, new object[] { f.usedSrcs.ToArray() }));
		}

		/// <summary>Recursive descent over the formula, emitting each part as it is read; each part returns the type it left on the stack.</summary>
		private class Formula
		{
			internal string s;
			internal int pos;
			internal ILGenerator il;
			internal UniTypeDescription typeDesc;
			internal List<PropDesc> props;
			internal List<PropDesc> used = new List<PropDesc>();
			internal HashSet<int> usedSrcs;

			char Peek()
			{
				while (pos < s.Length && s[pos] == ' ')
					pos++;
				return pos < s.Length ? s[pos] : '\0';
			}

			void Expect(char c)
			{
				if (Peek() != c)
					throw new Exception(String.Format("Formula '{0}': '{1}' expected at {2}", s, c, pos));
				pos++;
			}

			internal void To(Type t, Type want)
			{
				if (t == want)
					return;
				if (want == typeof(ulong))
				{
					il.Emit(OpCodes.Conv_U8);
					return;
				}
				if (t == typeof(byte) || t == typeof(ushort) || t == typeof(uint) || t == typeof(ulong))
					il.Emit(OpCodes.Conv_R_Un);
				il.Emit(OpCodes.Conv_R8);
			}

			internal Type Sum()
			{
				return Binary(Term, '+', '-', OpCodes.Add, OpCodes.Sub);
			}

			Type Term()
			{
				return Binary(Power, '*', '/', OpCodes.Mul, OpCodes.Div);
			}

			/// <summary>Operands joined left to right by the two operators a and b of one level.</summary>
			Type Binary(Func<Type> operand, char a, char b, OpCode opA, OpCode opB)
			{
				Type t = operand();
				for (char c; (c = Peek()) == a || c == b; t = typeof(double))
				{
					To(t, typeof(double));
					pos++;
					To(operand(), typeof(double));
					il.Emit(c == a ? opA : opB);
				}
				return t;
			}

			Type Power()
			{
				Type t = Primary();
				if (Peek() != '^')
					return t;
				To(t, typeof(double));
				pos++;
				To(Power(), typeof(double));
				il.Emit(OpCodes.Call, typeof(Math).GetMethod("Pow"));
				return typeof(double);
			}

			Type Primary()
			{
				char c = Peek();
				if (c == '(')
				{
					pos++;
					Type t = Sum();
					Expect(')');
					return t;
				}
				if (c == '\'')
				{
					int end = s.IndexOf('\'', pos + 1);
					if (end < 0)
						throw new Exception(String.Format("Formula '{0}': name not closed", s));
					string name = s.Substring(pos + 1, end - pos - 1);
					pos = end + 1;
					return Name(name);
				}
				int start = pos;
				while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '.'))
					pos++;
				string w = s.Substring(start, pos - start);
				if (w.StartsWith("0x"))
				{
					il.Emit(OpCodes.Ldc_I8, (long)ulong.Parse(w.Substring(2), NumberStyles.HexNumber));
					return typeof(ulong);
				}
				if (w.Length > 0 && char.IsDigit(w[0]))
				{
					il.Emit(OpCodes.Ldc_R8, double.Parse(w, CultureInfo.InvariantCulture));
					return typeof(double);
				}
				bool sum = w == "Sum" || w == "Avg";
				Type at = w == "Bit" || w == "BitsMask" ? typeof(ulong) : typeof(double);
				MethodInfo mi = w == "Max" ? typeof(Math).GetMethod("Max", new Type[] { at, at })
					: w == "Abs" || w == "Sqrt" ? typeof(Math).GetMethod(w, new Type[] { at })
					: typeof(VirtualPropDesc).GetMethod(w, BindingFlags.Public | BindingFlags.Static);
				if (w.Length == 0 || (!sum && mi == null))
					throw new Exception(String.Format("Formula '{0}': unknown function '{1}' at {2}", s, w, start));
				Expect('(');
				int n = 0;
				do
				{
					if (n > 0)
						pos++;
					To(Sum(), at);
					if (++n > 1 && sum)
						il.Emit(OpCodes.Add);
					else if (n > 1 && w == "Max")
						il.Emit(OpCodes.Call, mi);
				} while (Peek() == ';');
				Expect(')');
				if (w == "Avg")
				{
					il.Emit(OpCodes.Ldc_R8, (double)n);
					il.Emit(OpCodes.Div);
				}
				else if (!sum && w != "Max")
				{
					if (mi.GetParameters().Length != n)
						throw new Exception(String.Format("Formula '{0}': {1} takes {2} arguments", s, w, mi.GetParameters().Length));
					il.Emit(OpCodes.Call, mi);
				}
				return typeof(double);
			}

			/// <summary>A quantity of the row, 'Cfg.Field' of its settings, or 'N.Name' / 'N.Cfg.Field' of source row N.</summary>
			internal Type Name(string name)
			{
				PropDesc p = props.Find(a => a != null && a.PropName == name)
					?? (name.StartsWith("Cfg.") ? CfgPropDesc.Create(name.Substring(4)) : (PropDesc)SourceProp.FromString(name, false, ref usedSrcs));
				GetVal v = p?.GetMSILVal(typeDesc, -1);
				if (v == null)
				{
					UniTypeDescription.Log.Error("Formula '" + s + "': quantity '" + name + "' not found");
					il.Emit(OpCodes.Ldc_R8, double.NaN);
					return typeof(double);
				}
				used.Add(p);
				v.AdToMSIL(il);
				return v is VPropVal ? typeof(double) : v is FieldVal ? ((UniPropDesc)p).Type : p.retType;
			}
		}

		/// <summary>Bit n of v, 0 or 1.</summary>
		public static double Bit(ulong n, ulong v)
		{
			return (v >> (int)n) & 1;
		}

		/// <summary>1 when v has any bit of the mask set, else 0.</summary>
		public static double BitsMask(ulong mask, ulong v)
		{
			return (v & mask) != 0 ? 1 : 0;
		}

		/// <summary>cos φ of P and Q as CosVal gives it (NaN when both are 0).</summary>
		public static double CosFi(double p, double q)
		{
			return (float)new CosVal((float)p, (float)q);
		}

		/// <summary>The smaller minimum of two quadrants; a quadrant the power was not in (0 or NaN) is passed over.</summary>
		public static double Min4Q(double a, double b)
		{
			return a == 0 || double.IsNaN(a) ? b : b == 0 || double.IsNaN(b) ? a : Math.Min(a, b);
		}
	}

	/// <summary>A value a virtual row reads from one of its source rows.</summary>
	public class SrcProp
	{
		public int srcID;
		public string Name;
		/// <summary>The value is an object (text), not a number.</summary>
		public bool isObj;
	}
}
