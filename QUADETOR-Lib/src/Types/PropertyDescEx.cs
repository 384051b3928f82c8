/*
 * Reads, writes and names measured quantities on objects by walking a chain of PropertyDescriptors
 * from a root object down to a nested value. Lookups go through a static per-type cache that maps
 * property names to descriptors; every static lookup method fills it under a lock the first time
 * it sees a type. Textual paths such as "A.B" or "A.B[i[j" are turned into PropertyDescEx
 * instances, and subclasses handle one element of a two-dimensional float array or an IHarmA
 * indexer. The GetProperties and GetFields methods enumerate every property carrying a
 * QuantityDescriptAttribute, recursing into nested types and expanding array attributes into one
 * entry per listed index. PropertyDescExNULL stands in for a named quantity that has no backing
 * property and always reads as null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using QUADETOR.Structures;
using QUADETOR.Types;
using QUADETOR.Structures.SMP;
using log4net;
using Hyper.ComponentModel;
using System.Linq;


namespace QUADETOR.Types
{
	/// <summary>
	/// Holds a path of descriptors (Props) applied in order, where each descriptor reads from the
	/// value returned by the one before it, plus the quantity attribute used for display names and
	/// units.
	/// </summary>
	public class PropertyDescEx
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(PropertyDescEx));
        /// <summary>
        /// Maps each type to its properties keyed by name. Every access locks the dictionary
        /// itself, and an inner dictionary is never changed after it is added, so lookups in it are
        /// made outside the lock.
        /// </summary>
        private static Dictionary<Type, Dictionary<string, PropertyDescriptor>> Cache = new Dictionary<Type, Dictionary<string, PropertyDescriptor>>();
		public PropertyDescriptor[] Props;
		public QuantityDescriptAttribute QuantityAtribute;
        public static NameComp NameComparer = new NameComp();

        /// <summary>
        /// Runs before any static member is first used, so the provider is registered before the
        /// cache reads any descriptors. A failure is only logged, which keeps the type initializer
        /// from throwing and leaves the standard TypeDescriptor behaviour in place.
        /// </summary>
        static PropertyDescEx()
        {
            try
            {
                InitHyperTypeDescriptionProvider();
            }
            catch (Exception ex)
            {
            	log.Error("HyperTypeDescriptionProvider Failed", ex);
            }
        }

        private static void InitHyperTypeDescriptionProvider()
        {
            Hyper.ComponentModel.HyperTypeDescriptionProvider.Add(typeof(XPLiteObject));
        }

        public PropertyDescEx()
		{ }

		/// <summary>
		/// Expects a non-null path; the quantity attribute is derived from the path through the
		/// attribute helper, so it is set once here and not kept in step if Props is replaced
		/// later.
		/// </summary>
		public PropertyDescEx(PropertyDescriptor[] Props)
		{
			if (Props == null) throw new NullReferenceException("Props can't be NULL!");
			this.Props = Props;
			QuantityAtribute = QuantityDescriptAttribute.GetQuantityDescriptAttribute(this);
		}

		/// <summary>
		/// Feeds each descriptor's result into the next one. A null at any step ends the walk with
		/// null, and any exception is logged at debug level and also turns into null, so callers
		/// cannot tell a missing value from a failure.
		/// </summary>
		public virtual object GetValue(object objekt)
		{
			try
			{
				foreach (PropertyDescriptor prop in Props)
				{
					objekt = prop.GetValue(objekt);
					if (objekt == null)
						return null;
				}
				return objekt;
			}
			catch (Exception ex)
			{
				LogFnc.LogDebug(ex);
			}
			return null;
		}

		/// <summary>
		/// Walks every descriptor except the last to reach the owning object, then assigns through
		/// the last one. A null owner along the way returns false. Exceptions from the final
		/// SetValue are not caught, and the path must contain at least one descriptor.
		/// </summary>
		public virtual bool SetValue(object objekt, object value)
		{
			int co = Props.Length - 1;
			for (int i = 0; i < co; i++)
			{
				objekt = Props[i].GetValue(objekt);
				if (objekt == null) return false;
			}
			Props[co].SetValue(objekt, value);
			return true;
		}

		/// <summary>
		/// Joins descriptor names with dots, for example descriptors A and B give "A.B"; the
		/// trailing dot is cut off, and an empty path gives "".
		/// </summary>
		public virtual string GetName()
		{
			string namee = "";
			foreach(PropertyDescriptor prop in Props)
			{
				namee += prop.Name + ".";
			}
			if(namee != "")
				return namee.Remove(namee.Length-1);
			return namee;
		}
        /// <summary>
        /// Builds a display name from the quantity attribute, with every part passed through
        /// Translate, and returns null when there is no attribute. For example, temp with subgroup
        /// "Analog" gives the translated name + "." + the translated "Temp". A group such as "T1/x"
        /// with no subgroup gives feeder + "T1." + name, and the feeder is empty here because the
        /// group does not start with 'F'.
        /// </summary>
        public virtual string GetUserName(bool temp, bool SimonPQ)
        {
            var qua = this.QuantityAtribute;
            if (qua == null) return null;
            string name = qua.userName;
            string group = qua.group;
            string subgroup = qua.subgroup;
            if (temp && qua.subgroup == "Analog")
            {
                return QuantityDescriptAttribute.Translate(name) + "." + QuantityDescriptAttribute.Translate("Temp");
            }

            string feeder = GetFeeder(group);
            if (subgroup == null && group != null && group.Length > 2 && group[0] == 'T' && group[2] == '/')
            {
                return feeder + "T" + group[1] + "." + QuantityDescriptAttribute.Translate(name);
            }

            // These subgroups and groups show the name without a subgroup prefix. A null feeder
            // concatenates as an empty string.
            if (subgroup == null || subgroup == "" || subgroup == "status" || subgroup == "Ih" || subgroup == "Uh" ||
                group == "Flicker" || group == "Inputs" || group == "Outputs" || group.StartsWith("Slow transients"))
            {
                return feeder + QuantityDescriptAttribute.Translate(name);
            }
            else
            {
                int len = name.Length;
                // No dot is placed between subgroup and name when the name contains a comma or
                // ends in a digit 1 to 8 followed by "fh"; "3fh" gives subgroup + "3fh", while
                // "Ua" gives subgroup + ".Ua".
                string sep = (len >= 3 && (name[len-3] >= '1' && name[len-3] <= '8') && name[len-2] == 'f' && name[len-1] == 'h') || name.Contains(",") ? "" : ".";
                return feeder + QuantityDescriptAttribute.Translate(subgroup) + sep + QuantityDescriptAttribute.Translate(name);
            }
        }

        /// <summary>
        /// Extracts a feeder prefix: the group must start with 'F', and every character up to the
        /// first '/' must lie between '.' and '9' (the dot, the slash or a digit). "F12/abc"
        /// becomes "F12." because the loop stops at '/' before reaching the letters, "F1" becomes
        /// "F1.", and "F1x" or "T1/x" give null.
        /// </summary>
        private string GetFeeder(string str)
        {
            if (str == null) return null;
            int len = str.Length;
            if (len < 2 || str[0] != 'F' || str[1] < '.' || str[1] > '9') return null;
            char c;
            int i = 2;

            for (; i < len; i++)
            {
                c = str[i];
                if (c < '.' || c > '9')
                {
                    return null;
                }
                if (c == '/') break;
            }
            if (i != len) str = str.Remove(i);
            return str + ".";
        }

		///<param name="temp">if QuantityDescriptAttribute subgroup == "Analog" it changes return value</param>
		public virtual string GetUserNameWithUnit(bool temp, bool SimonPQ)
		{
            // Appends the unit in square brackets after the user name, or nothing when there is no
            // attribute.
            return GetUserName(temp, SimonPQ) + (QuantityAtribute == null ? "" : "[" + QuantityAtribute.GetUnitStr() + "]");
		}
		
		public virtual Type GetReturnType()
		{
			return Props[Props.Length-1].PropertyType;
		}

		public virtual Type GetBaseType()
		{
			return Props[0].ComponentType;
		}
		
		/// <summary>
		/// Accepts "path" or "path[i1[i2", which is the format PropertyDescExFloatArray2.GetName
		/// produces. Any other number of '[' parts, or an index that does not parse, gives null.
		/// </summary>
		public static PropertyDescEx GetByName(string Name, Type typ)
		{
			string[] names = Name.Split(new char[]{'['});
			if(names.Length == 1)
			{
                PropertyDescriptor[] props = GetProps(names[0], typ);
				// When the dotted path does not resolve, the name is tried as one element of an
				// array quantity, such as "Abc7" for index 7 of "Abc".
				if(props == null)
                {
                    Dictionary<string, PropertyDescriptor> propsD;
                    lock (Cache)
                    {
                        if (!Cache.ContainsKey(typ))
                        { 
                            var col = TypeDescriptor.GetProperties(typ);
                            propsD = new Dictionary<string, PropertyDescriptor>();
                            foreach (PropertyDescriptor prop in col)
                                propsD.Add(prop.Name, prop);

                            Cache.Add(typ, propsD);
                        }
                        else propsD = Cache[typ];
                    }
                    return GetArrPropByName(names[0], typ, propsD);
                }
                return new PropertyDescEx(props);
			}
			if(names.Length == 3)
			{
				int indx1;
				if(!int.TryParse(names[1], out indx1)) return null;
				int indx2;
				if(!int.TryParse(names[2], out indx2)) return null;
				PropertyDescriptor[] props = GetProps(names[0], typ);
				if(props == null) return null;
				Type returntype = props[props.Length-1].PropertyType;
                // The type of the last descriptor chooses the wrapper; two indexes on any other
                // type give null.
                if (returntype == typeof(float[][]))
                {
                    return new PropertyDescExFloatArray2(props, indx1, indx2);
                }
                else if (typeof(IHarmA).IsAssignableFrom(returntype))
                {
                    return new PropertyDescExIHarm(props, indx1, indx2);
                }

                return null;
			}
            return null;
		}

        /// <summary>
        /// A QuadetorStructure filter selects properties the arc configuration measures. Any other
        /// filter is used as a set of source IDs, and a filter of another type becomes null, which
        /// disables source filtering.
        /// </summary>
        public static List<PropertyDescEx> GetProperties(Type typ, object filter = null)
        {
            ArcConfigAtrAttribute atr = null;
            var hs = new List<PropertyDescEx>();
            var arc = filter as QuadetorStructure;
            if (arc != null)
                GetProperties(typ, arc, hs, new List<PropertyDescriptor>(), ref atr);
            else
                GetProperties(typ, hs, new List<PropertyDescriptor>(), filter as HashSet<int>);
            return hs;
        }

        /// <summary>
        /// Collects leaf quantities depth-first, giving each one the full descriptor path from the
        /// root type. An array attribute opens a group, with one entry per listed index and an
        /// offset of i*4. Later scalar properties whose names fit the group's pattern join it, and
        /// the group is flushed to the output sorted by index when any other quantity arrives, when
        /// another array starts, or when the type ends.
        /// </summary>
        private static void GetProperties(Type typ, List<PropertyDescEx> propertyLists, List<PropertyDescriptor> lastProps, HashSet<int> usedSrcs)
        {
            var coll = GetPropertyCol(typ);
            QuantityDescriptAttribute qa;
            string userNameBefore = null;
            int indx;
            List<ValueTuple<int, PropertyDescEx>> arrays = null;
            foreach(PropertyDescriptor prop in coll.Values)
            {
                qa = prop.Attributes[typeof(QuantityDescriptAttribute)] as QuantityDescriptAttribute;
                if(qa != null)
                {
                    if (usedSrcs != null)
                    {
                        var SrcAttr = prop.Attributes[typeof(SourceIDsAttribute)] as SourceIDsAttribute;
                        // A property is skipped when it names source IDs and any of them is
                        // missing from usedSrcs; a property without SourceIDsAttribute is always
                        // kept.
                        if (SrcAttr != null && !usedSrcs.IsSupersetOf(SrcAttr.IDs))
                        {
                            continue;
                        }
                    }
                    // Copies the path so that sibling properties and recursive calls do not share
                    // one list.
                    List<PropertyDescriptor> lastPropsN = new List<PropertyDescriptor>(lastProps);
                    lastPropsN.Add(prop);

                    if(qa.userName == null || qa.c) //if is obj, if is null is not a real property (AlarmSMP abstract prop)
                    {
                        GetProperties(prop.PropertyType, propertyLists, lastPropsN, usedSrcs);
                        continue;
                    }
                    if(qa is QuantityDescriptArrayAttribute)
                    {
                        PropertyDescriptor[] props = lastPropsN.ToArray();
                        QuantityDescriptArrayAttribute qaa = qa as QuantityDescriptArrayAttribute;
                        int[] inds = qaa.Aindexes;
                        int length = inds.Length;
                        if(arrays != null)
                        {
                            arrays.Sort((a, b) => a.Item1.CompareTo(b.Item1));
                            propertyLists.AddRange(from a in arrays select a.Item2);
                        }
                        arrays = new List<ValueTuple<int, PropertyDescEx>>();
                        if(qaa.retTyp == RetTyp.Float)
                        {
                            // The prefix is the property name without its last two characters;
                            // later scalar names are matched against it.
                            userNameBefore = prop.Name.Remove(prop.Name.Length - 2);
                            for(int i = 0; i < length; i++)
                            {
                                arrays.Add(new ValueTuple<int, PropertyDescEx>(inds[i], new PropertyDescExArrFloat(props, qaa, i*4, inds[i])));
                            }
                        }
                        else if (qaa.retTyp == RetTyp.Float_be)
                        {
                            userNameBefore = prop.Name.Remove(prop.Name.Length - 2);
                            for (int i = 0; i < length; i++)
                            {
                                arrays.Add(new ValueTuple<int, PropertyDescEx>(inds[i], new PropertyDescExArrFloatBE(props, qaa, i * 4, inds[i])));
                            }
                        }
                        else if (qaa.retTyp == RetTyp.U32)
                        {
                            userNameBefore = prop.Name.Remove(prop.Name.Length - 2);
                            for (int i = 0; i < length; i++)
                            {
                                arrays.Add(new ValueTuple<int, PropertyDescEx>(inds[i], new PropertyDescExArrU32(props, qaa, i * 4, inds[i])));
                            }
                        }
                        else if (qaa.retTyp == RetTyp.U32_be)
                        {
                            userNameBefore = prop.Name.Remove(prop.Name.Length - 2);
                            for (int i = 0; i < length; i++)
                            {
                                arrays.Add(new ValueTuple<int, PropertyDescEx>(inds[i], new PropertyDescExArrU32BE(props, qaa, i * 4, inds[i])));
                            }
                        }
                        // An array attribute whose return type is none of the four handled here
                        // adds nothing, so no group is kept open.
                        if(arrays.Count == 0)
                        {
                            arrays = null;
                        }
                        continue;
                    }
                    if(arrays == null)
                    {
                        propertyLists.Add(new PropertyDescEx(lastPropsN.ToArray()));
                        continue;
                    }
                    // Joins the open group when the name is prefix + integer + two trailing
                    // characters. With prefix "Abc", "Abc12xx" parses "12" and is sorted among the
                    // array entries at index 12.
                    if(prop.Name.StartsWith(userNameBefore) && Int32.TryParse(prop.Name.Substring(userNameBefore.Length, prop.Name.Length - userNameBefore.Length - 2), out indx))
                    {
                        arrays.Add(new ValueTuple<int, PropertyDescEx>(indx, new PropertyDescEx(lastPropsN.ToArray())));
                        continue;
                    }
                    // Any other quantity closes the group: its sorted entries are emitted before
                    // this property, so grouped items keep their index order.
                    arrays.Sort((a, b) => a.Item1.CompareTo(b.Item1));
                    propertyLists.AddRange(from a in arrays select a.Item2);
                    arrays = null;
                    propertyLists.Add(new PropertyDescEx(lastPropsN.ToArray()));
                }
            }
            if(arrays != null)
            {
                arrays.Sort((a, b) => a.Item1.CompareTo(b.Item1));
                propertyLists.AddRange(from a in arrays select a.Item2);
            }
        }

        /// <summary>
        /// Same walk as the source-filtered overload, without array grouping; the arc configuration
        /// attribute found so far is passed by reference through the whole recursion.
        /// </summary>
        private static void GetProperties(Type typ, QuadetorStructure arccfg, List<PropertyDescEx> propertyLists, List<PropertyDescriptor> lastProps, ref ArcConfigAtrAttribute cfg)
        {
            var coll = GetPropertyCol(typ);
            QuantityDescriptAttribute qa;
            foreach (PropertyDescriptor prop in coll.Values)
            {
                var attrs = prop.Attributes;
                qa = attrs[typeof(QuantityDescriptAttribute)] as QuantityDescriptAttribute;
                if (qa != null)
                {
                    if (!SmpArcConfig.IsPropertyMeasuredByArc(attrs[typeof(ArcConfigAtrAttribute)] as ArcConfigAtrAttribute, arccfg, ref cfg))
                        continue;
                    List<PropertyDescriptor> lastPropsN = new List<PropertyDescriptor>(lastProps);
                    lastPropsN.Add(prop);

                    if (qa.userName == null || qa.c) //if is obj, if is null is not a real property (AlarmSMP abstract prop)
                    {
                        GetProperties(prop.PropertyType, arccfg, propertyLists, lastPropsN, ref cfg);
                        continue;

                    }
                    propertyLists.Add(new PropertyDescEx(lastPropsN.ToArray()));
                }
            }
        }

        /// <summary>
        /// Returns the cached name-to-descriptor map for a type, building it from TypeDescriptor on
        /// the first request.
        /// </summary>
        private static Dictionary<string, PropertyDescriptor> GetPropertyCol(Type typ)
        {
            lock (Cache)
            {
                if (!Cache.ContainsKey(typ))
                {
                    var col = TypeDescriptor.GetProperties(typ);
                    var propsD = new Dictionary<string, PropertyDescriptor>();
                    foreach (PropertyDescriptor prop in col)
                        propsD.Add(prop.Name, prop);

                    Cache.Add(typ, propsD);
                    return propsD;
                }
                return Cache[typ];
            }
        }

        /// <summary>
        /// Resolves each dot-separated segment on the current type and then moves on to that
        /// property's type, so "A.B" finds A on typ and B on A's property type. Any unknown segment
        /// returns null.
        /// </summary>
        internal static PropertyDescriptor[] GetProps(string Property, Type typ)
        {
            string[] names2 = Property.Split(new char[] { '.' });
            int length = names2.Length;
            PropertyDescriptor[] props = new PropertyDescriptor[length];
            Dictionary<string, PropertyDescriptor> propsD;
            PropertyDescriptor prop;
            for (int i = 0; i < length; i++)
            {
                lock (Cache)
                {
                    if (Cache.ContainsKey(typ))
                        propsD = Cache[typ];
                    else
                    {
                        var col = TypeDescriptor.GetProperties(typ);
                        propsD = new Dictionary<string, PropertyDescriptor>();
                        foreach (PropertyDescriptor prop2 in col)
                            propsD.Add(prop2.Name, prop2);

                        Cache.Add(typ, propsD);
                    }
                }
                
                if (!propsD.TryGetValue(names2[i], out prop))
                    return null;
                props[i] = prop;
                typ = prop.PropertyType;
            }
            return props;
        }
		
	
		public override string ToString()
		{
			return GetName();
		}

        /// <summary>
        /// Resolves one name only, with no dot path, directly on typ, and falls back to an array
        /// element lookup.
        /// </summary>
        public static PropertyDescEx GetByName2(string Property, Type typ)
        {
            Dictionary<string, PropertyDescriptor> propsD;
            lock (Cache)
            {
                if (Cache.ContainsKey(typ))
                    propsD = Cache[typ];
                else
                {
                    var col = TypeDescriptor.GetProperties(typ);
                    propsD = new Dictionary<string, PropertyDescriptor>();
                    foreach (PropertyDescriptor prop in col)
                        propsD.Add(prop.Name, prop);

                    Cache.Add(typ, propsD);
                }
            }

            PropertyDescriptor prop2;
            if (propsD.TryGetValue(Property, out prop2))
                return new PropertyDescEx(new PropertyDescriptor[] { prop2 });

            return GetArrPropByName(Property, typ, propsD);
        }

        /// <summary>
        /// Returns the raw descriptor for a single property name, or null.
        /// </summary>
        public static PropertyDescriptor GetByNamePD(string Property, Type typ)
        {
            Dictionary<string, PropertyDescriptor> propsD;
            lock (Cache)
            {
                if (Cache.ContainsKey(typ))
                    propsD = Cache[typ];
                else
                {
                    var col = TypeDescriptor.GetProperties(typ);
                    propsD = new Dictionary<string, PropertyDescriptor>();
                    foreach (PropertyDescriptor prop in col)
                        propsD.Add(prop.Name, prop);

                    Cache.Add(typ, propsD);
                }
            }

            PropertyDescriptor prop2;
            if (propsD.TryGetValue(Property, out prop2))
                return prop2;
            return null;
        }

        /// <summary>
        /// Resolves every name first and returns null if any one fails. The divisor is turned into
        /// a fraction, so a div of 50 is stored as 0.5.
        /// </summary>
        public static PropertyDescEx GetByNamePerc(Type typ, string Unit, float div, params string[] Property)
        {
            int length = Property.Length;
            PropertyDescEx[] props = new PropertyDescEx[length];
            PropertyDescEx prop;
            for (int i = 0; i < length; i++)
            {
                prop = GetByName2(Property[i], typ);
                if (prop == null) return null;
                props[i] = prop;
            }
            return new PropertyDescExPerc(props, Unit, div/100f);
        }

        /// <summary>
        /// Splits the trailing number off the name and looks for it among the array attribute's
        /// indexes. For "Ab7" with indexes {3, 5, 7}, the base "Ab" is found, the match is at
        /// position 2, and the element is created with offset 8. A number at the very start of the
        /// name, or none at all, gives null.
        /// </summary>
        private static PropertyDescEx GetArrPropByName(string prop, Type typ, Dictionary<string, PropertyDescriptor> propsD)
        {
            int lnum;
            string number = QUADETORConvert.FindLastNum(prop, out lnum);
            if (lnum <= 0) return null;
            int i1;
            if (int.TryParse(number, out i1))
            {
                string removed = prop.Remove(lnum, number.Length);
                PropertyDescriptor p2;
                if (propsD.TryGetValue(removed, out p2))
                {
                    QuantityDescriptArrayAttribute qa = p2.Attributes[typeof(QuantityDescriptArrayAttribute)] as QuantityDescriptArrayAttribute;
                    if (qa != null)
                    {
                        int[] n = qa.Aindexes;
                        for (int i = 0, co = n.Length; i < co; i++)
                        {
                            if (n[i] == i1)
                            {
                                return PropertyDescExArrFloat.CreateByType(new PropertyDescriptor[] { p2 }, qa, i * 4, i1);
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Maps each quantity property to the field named like the property without its last two
        /// characters; a property without such a field is dropped. With splitArrays, each array
        /// quantity becomes one FieldQuantArray per listed index.
        /// </summary>
        public static List<FieldQuant> GetFields(Type typ, bool splitArrays)
        {
            List<FieldQuant> flds = new List<FieldQuant>();
            var coll = GetPropertyCol(typ);
            QuantityDescriptAttribute qa;
            QuantityDescriptArrayAttribute qarr;
            FieldInfo field;
            string name;
            foreach (var prop in coll.Values)
            {
                qa = prop.Attributes[typeof(QuantityDescriptAttribute)] as QuantityDescriptAttribute;
                if (qa != null)
                {
                    name = prop.Name;
                    name = name.Remove(name.Length - 2);
                    field = typ.GetField(name);
                    if (field != null)
                    {
                        Type fieldType = null;
                        // A byte[] field behind a typed float[], double[] or uint[] property gets
                        // a fresh array attribute. Its return type is picked by the attribute's BE
                        // flag, and it has no index list, so it is added as one whole entry and
                        // never split.
                        if (field.FieldType == typeof(byte[]) && !(qa is QuantityDescriptArrayAttribute))
                        {
                            var f = typ.GetProperty(prop.Name);
                            if(f != null)
                            {
                                var t = f.PropertyType;
                                fieldType = t;
                                var rt = RetTyp.Unknown;
                                if (t == typeof(float[])) rt = qa.BE ? RetTyp.Float_be : RetTyp.Float;
                                else if (t == typeof(double[])) rt = qa.BE ? RetTyp.Double_be : RetTyp.Double;
                                else if (t == typeof(uint[])) rt = qa.BE ? RetTyp.U32_be : RetTyp.U32;
                                if (rt != RetTyp.Unknown)
                                {
                                    qa = new QuantityDescriptArrayAttribute(qa.userName, qa.unit, qa.group, qa.subgroup, qa.DataType, null, rt);
                                    flds.Add(new FieldQuant(field, t, qa));
                                    continue;
                                }
                            }
                        }
                        // fieldType is still null here unless the property was inspected above and
                        // its type was not one of the three handled types.
                        if (splitArrays && qa is QuantityDescriptArrayAttribute)
                        {
                            qarr = qa as QuantityDescriptArrayAttribute;
                            int co = qarr.Aindexes.Length;
                            for (int i = 0; i < co; i++)
                            {
                                flds.Add(new FieldQuantArray(field, fieldType, qarr, i));
                            }
                            continue;
                        }
                        flds.Add(new FieldQuant(field, fieldType, qa));
                    }
                }
            }
            return flds;
        }

        /// <summary>
        /// Returns only the requested names, in the order given. A direct match gives a FieldQuant
        /// with no property type and no byte[] conversion. Otherwise, when splitArrays is set, a
        /// trailing number selects one element of an array quantity, as in GetArrPropByName. Names
        /// that match nothing are left out without any error.
        /// </summary>
        public static List<FieldQuant> GetFields(Type typ, bool splitArrays, List<string> names)
        {
            if (names == null) return GetFields(typ, splitArrays);
            List<FieldQuant> flds = new List<FieldQuant>();
            var coll = GetPropertyCol(typ);
            QuantityDescriptAttribute qa;
            QuantityDescriptArrayAttribute qarr;
            FieldInfo field;
            string name;
            PropertyDescriptor prop;
            foreach (var fullname in names)
            {
                if (coll.TryGetValue(fullname, out prop))
                {
                    qa = prop.Attributes[typeof(QuantityDescriptAttribute)] as QuantityDescriptAttribute;
                    if (qa != null)
                    {
                        name = prop.Name;
                        name = name.Remove(name.Length - 2);
                        field = typ.GetField(name);
                        if (field != null)
                        {
                            flds.Add(new FieldQuant(field, null, qa));
                        }
                    }
                    continue;
                }
                if (splitArrays)
                {
                    int lnum;
                    string number = QUADETORConvert.FindLastNum(fullname, out lnum);
                    int ind;
                    if (lnum > 0 && int.TryParse(number, out ind))
                    {
                        string removed = fullname.Remove(lnum, number.Length);
                        if (coll.TryGetValue(removed, out prop))
                        {
                            removed = removed.Remove(removed.Length - 2);
                            field = typ.GetField(removed);
                            if (field != null)
                            {
                                qarr = prop.Attributes[typeof(QuantityDescriptArrayAttribute)] as QuantityDescriptArrayAttribute;
                                if (qarr != null)
                                {
                                    int[] inds = qarr.Aindexes;
                                    int length = inds.Length;
                                    for (int i = 0; i < length; i++)
                                    {
                                        if (inds[i] == ind)
                                        {
                                            flds.Add(new FieldQuantArray(field, null, qarr, i));
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return flds;
        }

        /// <summary>
        /// Writable only when a last descriptor exists and is not read-only.
        /// </summary>
        public virtual bool CanSetValue()
        {
            if (Props == null)
                return false;
            int co = Props.Length;
            if (co == 0)
                return false;
            return !Props[co - 1].IsReadOnly;
        }

        /// <summary>
        /// Orders by dotted name using string.CompareTo, which compares with the current culture.
        /// </summary>
        public class NameComp : IComparer<PropertyDescEx>
		{
			public int Compare(PropertyDescEx x, PropertyDescEx y)
			{
				return x.GetName().CompareTo(y.GetName());
			}
		}
	}
	
	/// <summary>
	/// Represents a quantity known only by its name and description. It reports object as both
	/// types, cannot be written and always reads null.
	/// </summary>
	public class PropertyDescExNULL : PropertyDescEx
	{
		private string Name;

		

		/// <summary>
		/// Reads a split record that must have at least six fields: ss[1] is the name, ss[5] the
		/// user name, ss[2] the unit, ss[3] the group and ss[4] the subgroup. An optional seventh
		/// field "C" or "H" sets the data type; without it, jaltaro makes the quantity a counter.
		/// </summary>
		public PropertyDescExNULL(string[] ss, bool jaltaro)
		{
			Name = ss[1];
            DataTypeEnum qt = DataTypeEnum.Value;
            if (ss.Length > 6)
            {
                switch (ss[6])
                {
                    case "C":
                        qt = DataTypeEnum.Counter;
                        break;
                    case "H":
                        qt = DataTypeEnum.HiddenData;
                        break;
                    default:
                        break;
                }
            }
            else if (jaltaro)
            {
                qt = DataTypeEnum.Counter;
            }
			
            QuantityAtribute = new QuantityDescriptAttribute(ss[5], ss[2], ss[3], ss[4], qt);
		}

		/// <summary>
		/// Derives the attribute from the name itself. A trailing "_C" is dropped before splitting
		/// but kept in Name. The name is split on '_' into at most three parts, so "G_S_U_x" gives
		/// group "G", subgroup "S" and user name "U_x", while "G_U" gives only group and user name.
		/// </summary>
		public PropertyDescExNULL(string name, bool jaltaro)
		{
			Name = name;
			if (name.EndsWith("_C"))
				name = name.Remove(name.Length - 2);
			string[] ss = name.Split(new char[]{'_'}, 3);
			int ssl = ss.Length;
			string group = null;
			string subgroup = null;
			string userName;
			if (ssl == 1)
			{
				userName = ss[0];
			}
			else if (ssl == 2)
			{
				group = ss[0];
				userName = ss[1];
			}
			else
			{
				group = ss[0];
				subgroup = ss[1];
				userName = ss[2];
			}
			// With jaltaro the quantity is a counter, and its unit follows the first of EP, ES or
			// EQ found in the user name, otherwise empty.
			if(jaltaro)
			{
				string unit = "";
				if(userName.Contains("EP"))
					unit = "Wh";
				else if(userName.Contains("ES"))
					unit = "VAh";
				else if(userName.Contains("EQ"))
					unit = "varh";

				QuantityAtribute = new QuantityDescriptAttribute(userName, unit, group, subgroup, DataTypeEnum.Counter);
			}
			else
				QuantityAtribute = new QuantityDescriptAttribute(userName, "", group, subgroup);			
		}

		public override bool CanSetValue()
		{
			return false;
		}

		public override Type GetBaseType()
		{
			return typeof(object);
		}
		
		public override string GetName()
		{
			return Name;
		}
		
		public override Type GetReturnType()
		{
			return typeof(object);
		}

		public override object GetValue(object objekt)
		{
			return null;
		}
	}
	
	/// <summary>
	/// Describes one field behind a quantity property. PropType is set only when GetFields had to
	/// inspect the typed property.
	/// </summary>
	public class FieldQuant
	{
		public string Name;
		public FieldInfo field;
		public QuantityDescriptAttribute atribProp;
        public Type PropType;

		public FieldQuant(FieldInfo field, Type PropType, QuantityDescriptAttribute atribProp)
		{
			this.field = field;
			this.atribProp = atribProp;
            this.PropType = PropType;
			Name = field.Name;
		}
		public override string ToString()
		{
			return Name;
		}

		public class ComparerByName : IComparer<FieldQuant>
		{
			public int Compare(FieldQuant x, FieldQuant y)
			{
				return x.Name.CompareTo(y.Name);
			}
		}

        public FieldQuant() { }
    }
	
	/// <summary>
	/// Selects one element of an array field; id is a position in Aindexes, not the index value
	/// itself.
	/// </summary>
	public class FieldQuantArray : FieldQuant
	{
		public int id;
		

        public FieldQuantArray(FieldInfo field, Type PropType, QuantityDescriptArrayAttribute atribProp, int id) : base(field, PropType, atribProp)
		{
			this.id = id;
			// The display name gets the index value, so id 1 with Aindexes {2, 4} turns field name
			// "Uh" into "Uh4".
			Name += atribProp.Aindexes[id].ToString();
		}

		
	}

    /// <summary>
    /// Reads element [i1][i2] of a float[][] reached through the descriptor path.
    /// </summary>
    public class PropertyDescExFloatArray2 : PropertyDescEx
    {
        public int i1;
        public int i2;

        public PropertyDescExFloatArray2() : base()
        { }

        public PropertyDescExFloatArray2(PropertyDescriptor[] Props, int index1, int index2) : base(Props)
        {
            i1 = index1;
            i2 = index2;
        }

        public PropertyDescExFloatArray2(PropertyDescEx Prop, int index1, int index2)
            : base(Prop.Props)
        {
            i1 = index1;
            i2 = index2;
        }

        public PropertyDescExFloatArray2(string Property, Type typ, int index1, int index2)
            : base(PropertyDescEx.GetProps(Property, typ))
        {
            i1 = index1;
            i2 = index2;
        }

        /// <summary>
        /// An index past either dimension, or a null row, gives null instead of an exception.
        /// </summary>
        public override object GetValue(object objekt)
        {
            foreach (PropertyDescriptor prop in Props)
            {
                objekt = prop.GetValue(objekt);
                if (objekt == null)
                    return null;
            }
            float[][] f2 = (float[][])objekt;
            if (f2 == null || f2.Length <= i1)
                return null;
            float[] f1 = f2[i1];
            if (f1 == null || f1.Length <= i2)
                return null;
            return f1[i2];
        }

        /// <summary>
        /// Produces "path[i1[i2", which GetByName parses back into the same indexes.
        /// </summary>
        public override string GetName()
        {
            return base.GetName()+"["+i1.ToString()+"["+i2.ToString();
        }

        /// <summary>
        /// Derives phnum = i1 % 4 + 1 and harmnum = i1 / 4 + 1. For example, i1 = 6, i2 = 0,
        /// SimonPQ and subgroup "Ih" give phnum 3 and harmnum 2. No 'U' in the subgroup adds "F2.",
        /// and the case-sensitive check ends with "h" rather than "ih", so the result is
        /// "F2.I3h,1".
        /// </summary>
        public override string GetUserName(bool temp, bool SimonPQ)
        {
            int phnum = (i1 % 4) + 1;
            int harmnum = (i1 / 4) + 1;
            string feeder = "";
            string subgroup = this.QuantityAtribute.subgroup;
            if (SimonPQ && !subgroup.Contains("U"))
            {
                feeder = "F" + harmnum.ToString() + ".";
            }
            else
            {
                feeder = "";
            }
            string ending = "";
            if (subgroup.EndsWith("ih")) ending = "ih";
            else if (subgroup.EndsWith("h")) ending = "h";
            if (ending != "")
            {
                subgroup = subgroup.Remove(subgroup.Length - ending.Length);
            }
            return feeder + subgroup + phnum.ToString() + ending + "," + (i2 + 1).ToString();
        }

        public override Type GetReturnType()
        {
            return typeof(float);
        }
    }

    /// <summary>
    /// Reads through the IHarmA indexer instead of a float[][]; naming and return type come from
    /// the base class.
    /// </summary>
    public class PropertyDescExIHarm : PropertyDescExFloatArray2
    {
        public PropertyDescExIHarm() : base()
        { }

        public PropertyDescExIHarm(PropertyDescriptor[] Props, int index1, int index2) : base(Props, index1, index2)
        {
        }

        public PropertyDescExIHarm(PropertyDescEx Prop, int index1, int index2) : base(Prop, index1, index2)
        {
        }

        public PropertyDescExIHarm(string Property, Type typ, int index1, int index2) : base(Property, typ, index1, index2)
        {
        }

        public override object GetValue(object objekt)
        {
            foreach (PropertyDescriptor prop in Props)
            {
                objekt = prop.GetValue(objekt);
                if (objekt == null)
                    return null;
            }
            // There is no bounds check here, so the indexer itself handles indexes that are out of
            // range.
            IHarmA iharm = (IHarmA)objekt;

            return iharm[i1, i2];
        }
	}

    

    
}
