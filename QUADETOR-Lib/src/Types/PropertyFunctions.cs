/*
 * Reads and writes values along dot-separated member paths on XPO persistent objects and plain CLR
 * objects, and builds lists of PropertyInfo chains for a type from its QuantityDescript and
 * NonPersistent attributes. Each step of a path walk uses XPO's GetMemberValue when the current
 * object is an XPLiteObject, and Type.GetProperty reflection otherwise. The Adv variants split the
 * path on '[' to index a jagged two-level array, or an IHarmA on reads, by two 1-based indices.
 * Attribute lookups are cached in two static dictionaries that every caller shares. The GetByData
 * and GetByIdent methods prune already built chain lists in place.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ZedGraph;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using DevExpress.Xpo;

namespace QUADETOR.Types
{
    public class PropertyFunctions
    {
        public static object GetMemberValueAdv(XPLiteObject obj, string str)
        {
            // Because the split is on '[', only a form like "Vals[2[3" yields the three
            // numeric-tailed parts; "Vals[2][3]" leaves "2]" and "3]", TryParse fails, and the
            // plain member value is returned.
            string[] propnames = str.Split('[');
            // The part before the first '[' is resolved as an ordinary dot path, whether or not
            // any indices follow.
            object member = GetMemberValue(obj, propnames[0]);
            int c1, c2;
            if (propnames.Length >= 3
                &&
                int.TryParse(propnames[1], out c1) && int.TryParse(propnames[2], out c2)
                )
            {
                // Path indices are 1-based: "Vals[2[3" reads element [1][2]. Both 0 and 1 map to
                // index 0.
                if (c1 > 0) { c1--; }
                if (c2 > 0) { c2--; }
                // IHarmA is tested before Array, so an object that is both is read through its own
                // two-index indexer.
                if (member is IHarmA)
                {
                    return (member as IHarmA)[c1, c2];
                }
                if (member is Array)
                {
                    Array ar1 = member as Array;
                    // A first index past the end returns null instead of letting GetValue throw.
                    if (ar1 == null || c1 >= ar1.GetLength(0))
                    {
                        return null;
                    }
                    // The outer array must hold arrays. An element that is not an Array becomes
                    // null through 'as' and also returns null.
                    ar1 = ar1.GetValue(c1) as Array;
                    if (ar1 == null || c2 >= ar1.GetLength(0))
                    {
                        return null;
                    }
                    return ar1.GetValue(c2);
                }
            }
            // With no valid two-index suffix, or a member that is neither IHarmA nor Array, the
            // resolved member is returned unindexed.
            return member;
        }

        public static object GetMemberValue(XPLiteObject obj, string str)
        {
            object current = obj;
            string[] segments = str.Split('.');
            // All segments except the last are walked here. A null at any step ends the walk with
            // null, so "A.B.C" with a null B returns null rather than throwing.
            for (int i = 0; i < segments.Length - 1; i++)
            {
                if (!(current is XPLiteObject))
                {
                    // For non-XPO objects only the public instance property of the runtime type is
                    // used; fields are not reached.
                    current = current.GetType().GetProperty(segments[i]).GetValue(current, null);
                }
                else
                {
                    current = ((XPLiteObject)current).GetMemberValue(segments[i]);
                }
                if (current == null)
                {
                    return null;
                }
            }
            // The last segment is read without a null check. Its value, null included, is the
            // result.
            if (!(current is XPLiteObject))
            {
                current = current.GetType().GetProperty(segments[segments.Length - 1]).GetValue(current, null);
            }
            else
            {
                current = ((XPLiteObject)current).GetMemberValue(segments[segments.Length - 1]);
            }
            return current;
        }

        /// <summary>
        /// Same walk as the string overload, but the caller supplies segments that are already
        /// split.
        /// </summary>
        public static object GetMemberValue(XPLiteObject obj, string[] strs)
        {
            object current = obj;
            for (int i = 0; i < strs.Length - 1; i++)
            {
                if (!(current is XPLiteObject))
                {
                    current = current.GetType().GetProperty(strs[i]).GetValue(current, null);
                }
                else
                {
                    current = ((XPLiteObject)current).GetMemberValue(strs[i]);
                }
                if (current == null)
                {
                    return null;
                }
            }
            if (!(current is XPLiteObject))
            {
                current = current.GetType().GetProperty(strs[strs.Length - 1]).GetValue(current, null);
            }
            else
            {
                current = ((XPLiteObject)current).GetMemberValue(strs[strs.Length - 1]);
            }
            return current;
        }

        public static bool SetMemberValue(XPLiteObject obj, string str, object Value)
        {
            // Only '.' is handled here; bracket indices go through SetMemberValueAdv.
            return PropertyFunctions.SetMemberValue(obj, str.Split('.'), Value);
        }

        /// <summary>
        /// Returns true after a successful write. Returns false when an intermediate value is null,
        /// when the target property is read-only, or when any exception occurs, which is logged
        /// first.
        /// </summary>
        public static bool SetMemberValue(XPLiteObject obj, string[] strs, object Value)
        {
            try
            {
                object current = obj;
                for (int i = 0; i < strs.Length - 1; i++)
                {
                    if (!(current is XPLiteObject))
                    {
                        current = current.GetType().GetProperty(strs[i]).GetValue(current, null);
                    }
                    else
                    {
                        current = ((XPLiteObject)current).GetMemberValue(strs[i]);
                    }
                    if (current == null)
                    {
                        return false;
                    }
                }
                string item = strs[strs.Length - 1];
                if (current is XPLiteObject)
                {
                    XPLiteObject xPLiteObject = current as XPLiteObject;
                    // The member type comes from XPO class metadata so that Convert.ChangeType can
                    // coerce the value. For example, a double 2.5 sent to an Int32 member is
                    // stored as 2 by Convert's banker's rounding.
                    Type memberType = xPLiteObject.ClassInfo.GetMember(item).MemberType;
                    // A double sent to a DateTime member is treated as a ZedGraph XDate (OLE
                    // automation date). NaN or infinity maps to QuadetorInvalidTime so that an
                    // empty graph point still stores a date.
                    if (memberType == typeof(DateTime) && Value is double)
                    {
                        double valueX = (double)Value;
                        Value = (double.IsNaN(valueX) || double.IsInfinity(valueX) ? QUADETORTime.QuadetorInvalidTime : XDate.XLDateToDateTime((double)Value));
                    }
                    // Convert.ChangeType needs an IConvertible value. A null Value for a
                    // value-type member, or an unconvertible one, throws and ends in the catch
                    // with false.
                    xPLiteObject.SetMemberValue(item, Convert.ChangeType(Value, memberType));
                }
                else
                {
                    Type type = current.GetType();
                    // The null-conditional only skips the date conversion when the property is
                    // missing. The lookup below then gives null, and the CanWrite access throws
                    // into the catch, which returns false.
                    if (type.GetProperty(strs[strs.Length - 1])?.PropertyType == typeof(DateTime) && Value is double)
                    {
                        double valueX = (double)Value;
                        Value = (double.IsNaN(valueX) || double.IsInfinity(valueX) ? QUADETORTime.QuadetorInvalidTime : XDate.XLDateToDateTime((double)Value));
                    }
                    PropertyInfo property = type.GetProperty(strs[strs.Length - 1]);
                    // A read-only property is reported as false without an exception being thrown.
                    if (!property.CanWrite)
                    {
                        return false;
                    }
                    // The declared property type, not the runtime type of Value, decides the
                    // conversion target.
                    type = property.PropertyType;
                    property.SetValue(current, Convert.ChangeType(Value, type), null);
                }
                return true;
            }
            catch (Exception exception)
            {
                LogFnc.LogDebug(exception, "SetMemberValue", 142);
                return false;
            }
        }

        public static bool SetMemberValueAdv(XPLiteObject obj, string str, object Value)
        {
            // A null or empty path is rejected before splitting.
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            string[] propnames = str.Split('[');
            int c = propnames.Length;
            // With no '[' the call is an ordinary dot-path write.
            if (c == 1)
            {
                return PropertyFunctions.SetMemberValue(obj, str.Split('.'), Value);
            }
            else if (c == 3 && int.TryParse(propnames[1], out int c1) && int.TryParse(propnames[2], out int c2))
            {
                if (c1 > 0) { c1--; }
                if (c2 > 0) { c2--; }
                // The array is fetched from the object and written in place; nothing is assigned
                // back to the owning member.
                object member = GetMemberValue(obj, propnames[0]);
                // Only Array members are written. An IHarmA member, or any other type, falls
                // through to false.
                if (member is Array)
                {
                    Array ar1 = member as Array;
                    if(ar1 == null || c1 >= ar1.GetLength(0))
                    {
                        return false;
                    }
                    ar1 = ar1.GetValue(c1) as Array;
                    if (ar1 == null || c2 >= ar1.GetLength(0))
                    {
                        return false;
                    }
                    // Value is stored as given, with no Convert.ChangeType, so it must already fit
                    // the inner array's element type; this call sits outside any try.
                    ar1.SetValue(Value, c2);
                    return true;
                    
                }
            }
            return false;
        }

        /// <summary>
        /// Resolves the path on declared property types rather than runtime values, so a property
        /// declared as a base type is looked up on that base type.
        /// </summary>
        public static PropertyInfo GetProperty(Type typ, string str)
        {
            Type currentType = typ;
            string[] segments = str.Split('.');
            for (int i = 0; i < segments.Length - 1; i++)
            {
                currentType = currentType.GetProperty(segments[i]).PropertyType;
                if (currentType == null)
                {
                    return null;
                }
            }
            return currentType.GetProperty(segments[segments.Length - 1]);
        }

        /// <summary>
        /// Follows a chain produced by GetPropertyPath or GetProperties. An empty chain returns obj
        /// itself, and the first null link returns null.
        /// </summary>
        public static object GetValue(object obj, List<PropertyInfo> propsPath)
        {
            int count = propsPath.Count;
            object current = obj;
            for (int i = 0; i < count; i++)
            {
                current = propsPath[i].GetValue(current, null);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        /// <summary>
        /// A missing final property is not added, which leaves the list one entry short of the
        /// segment count.
        /// </summary>
        public static List<PropertyInfo> GetPropertyPath(Type typ, string str)
        {
            List<PropertyInfo> propertyInfos = new List<PropertyInfo>();
            Type currentType = typ;
            PropertyInfo property;
            string[] propStrs = str.Split('.');
            for (int i = 0; i < propStrs.Length - 1; i++)
            {
                property = currentType.GetProperty(propStrs[i]);
                currentType = property.PropertyType;
                if (currentType == null)
                {
                    return propertyInfos;
                }
                propertyInfos.Add(property);
            }
            property = currentType.GetProperty(propStrs[propStrs.Length - 1]);
            if (property  != null)
            {
                propertyInfos.Add(property);
            }
            return propertyInfos;
        }

        public static List<List<PropertyInfo>> GetProperties(Type typ)
        {
            return PropertyFunctions.GetProperties(typ, null);
        }

        /// <summary>
        /// The attribute starts as null and is passed by ref through the whole recursion, so any
        /// value SmpArcConfig.IsPropertyMeasuredByArc stores in it is seen by every later check in
        /// the same walk.
        /// </summary>
        public static List<List<PropertyInfo>> GetProperties(Type typ, QuadetorStructure arccfg)
        {
            ArcConfigAtrAttribute arcConfigAtrAttribute = null;
            List<List<PropertyInfo>> propertyLists = new List<List<PropertyInfo>>();
            PropertyFunctions.GetProperties(typ, arccfg, propertyLists, new List<PropertyInfo>(), ref arcConfigAtrAttribute);
            return propertyLists;
        }

        /// <summary>
        /// Removes chains whose value on objekt is null or a float NaN. The i-- after RemoveAt
        /// revisits the index the next item shifted into: for [a,b,c] with b null, c is checked
        /// next at index 1.
        /// </summary>
        public static void GetByData(XPLiteObject objekt, ref List<List<PropertyInfo>> props)
        {
            if (props != null)
            {
                for (int i = 0; i < props.Count; i++)
                {
                    object valueP = PropertyFunctions.GetValue(objekt, props[i]);
                    // Only float NaN is tested; a double NaN stays in the list.
                    if (valueP == null || ((valueP is float) && float.IsNaN((float)valueP)))
                    {
                        props.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Same pruning as the chain overload, with each PropertyDescEx reading its own value.
        /// </summary>
        public static void GetByData(XPLiteObject objekt, ref List<PropertyDescEx> props)
        {
            if (props != null)
            {
                for (int i = 0; i < props.Count; i++)
                {
                    object valueP = props[i].GetValue(objekt);
                    if (valueP == null || ((valueP is float) && float.IsNaN((float)valueP)))
                    {
                        props.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Caches QuantityDescript lookups per PropertyInfo. A null entry records that the property
        /// has no such attribute, so it is not reflected over again.
        /// </summary>
        private static Dictionary<PropertyInfo, QuantityDescriptAttribute> QuantDir = new Dictionary<PropertyInfo, QuantityDescriptAttribute>();

        private static Dictionary<PropertyInfo, ArcConfigAtrAttribute> ArcDir = new Dictionary<PropertyInfo, ArcConfigAtrAttribute>();

        /// <summary>
        /// Returns the first QuantityDescript attribute declared directly on prop, with inherited
        /// ones excluded, and caches the answer, null included.
        /// </summary>
        public static QuantityDescriptAttribute GetQuantAtr(PropertyInfo prop)
        {
            if (QuantDir.ContainsKey(prop))
            {
                return QuantDir[prop];
            }
            else
            {
                foreach (QuantityDescriptAttribute cAtr in prop.GetCustomAttributes(typeof(QuantityDescriptAttribute), false))
                {
                    if(cAtr != null)
                    {
                        QuantDir.Add(prop, cAtr);
                        return cAtr;
                    }
                }
            }
            // Reached only when no attribute was found; the null is stored so later calls return
            // it from the cache.
            QuantDir.Add(prop, null);
            return null;
        }

        /// <summary>
        /// Works the same way as GetQuantAtr, but for ArcConfigAtr attributes and the ArcDir cache.
        /// </summary>
        public static ArcConfigAtrAttribute GetArcAtr(PropertyInfo prop)
        {
            if (ArcDir.ContainsKey(prop))
            {
                return ArcDir[prop];
            }
            else
            {
                foreach (ArcConfigAtrAttribute cAtr in prop.GetCustomAttributes(typeof(ArcConfigAtrAttribute), false))
                {
                    if (cAtr != null)
                    {
                        ArcDir.Add(prop, cAtr);
                        return cAtr;
                    }
                }
            }
            ArcDir.Add(prop, null);
            return null;
        }

        /// <summary>
        /// Depth-first walk. A property with a QuantityDescript attribute whose userName is null or
        /// whose c flag is set counts as a container and is recursed into; any other attributed
        /// property ends a chain. For example, Meas (userName null) of type M holding U (userName
        /// "U") gives the chain [Meas, U].
        /// </summary>
        private static void GetProperties(Type typ, QuadetorStructure arccfg, List<List<PropertyInfo>> propertyLists, List<PropertyInfo> propertyList, ref ArcConfigAtrAttribute cfg)
        {
            QuantityDescriptAttribute cAtr;
            if (arccfg == null)
            {
                foreach (PropertyInfo propertyInfo in typ.GetProperties())
                {
                    cAtr = PropertyFunctions.GetQuantAtr(propertyInfo);
                    if (cAtr != null)
                    {
                        // Each property gets its own copy of the prefix, so sibling chains do not
                        // share one list.
                        List<PropertyInfo> propertyInfos = new List<PropertyInfo>(propertyList);
                        propertyInfos.Add(propertyInfo);
                        if (cAtr.userName == null || cAtr.c)
                        {
                            PropertyFunctions.GetProperties(propertyInfo.PropertyType, arccfg, propertyLists, propertyInfos, ref cfg);
                        }
                        else
                        {
                            propertyLists.Add(propertyInfos);
                        }
                    }
                }
            }
            else
            {
                foreach (PropertyInfo propertyInfo1 in typ.GetProperties())
                {
                    cAtr = PropertyFunctions.GetQuantAtr(propertyInfo1);
                    // With a configuration, IsPropertyMeasuredByArc must also accept the property.
                    // A rejected container drops its whole subtree.
                    if (cAtr != null && SmpArcConfig.IsPropertyMeasuredByArc(propertyInfo1, arccfg, ref cfg))
                    {
                        List<PropertyInfo> propertyInfos1 = new List<PropertyInfo>(propertyList);
                        propertyInfos1.Add(propertyInfo1);
                        if (cAtr.userName == null || cAtr.c)
                        {
                            PropertyFunctions.GetProperties(propertyInfo1.PropertyType, arccfg, propertyLists, propertyInfos1, ref cfg);
                        }
                        else
                        {
                            propertyLists.Add(propertyInfos1);
                        }
                    }
                }
            }
        }

        public static List<List<PropertyInfo>> GetPropertiesSavedToDB(Type typ)
        {
            List<List<PropertyInfo>> propertyInfos = new List<List<PropertyInfo>>();
            PropertyFunctions.GetPropertiesSavedToDB(typ, propertyInfos, new List<PropertyInfo>());
            return propertyInfos;
        }

        /// <summary>
        /// Collects the chains of persisted members: writable, not named "id" in any case, and
        /// without a NonPersistent attribute. Containers are decided by the same userName/c rule as
        /// GetProperties.
        /// </summary>
        private static void GetPropertiesSavedToDB(Type typ, List<List<PropertyInfo>> propertyLists, List<PropertyInfo> propertyList)
        {
            object[] cAtrs;
            bool isContainer = false;
            foreach (PropertyInfo propertyInfo in typ.GetProperties())
            {
                isContainer = false;
                if (propertyInfo.CanWrite && propertyInfo.Name.ToLower() != "id" && propertyInfo.GetCustomAttributes(typeof(NonPersistentAttribute), false).Length == 0)
                {
                    cAtrs = propertyInfo.GetCustomAttributes(typeof(QuantityDescriptAttribute), false);
                    // True only when at least one QuantityDescript attribute exists and the first
                    // one is of that type.
                    if (!(cAtrs.Length <= 0 || !(cAtrs[0] is QuantityDescriptAttribute)))
                    {
                        QuantityDescriptAttribute cAtr = cAtrs[0] as QuantityDescriptAttribute;
                        if (cAtr.userName == null || cAtr.c)
                        {
                            isContainer = true;
                        }
                    }
                    // A property whose type derives from XPLiteObject is skipped unless it is a
                    // container.
                    if (isContainer || !propertyInfo.PropertyType.IsSubclassOf(typeof(XPLiteObject)))
                    {
                        List<PropertyInfo> propertyInfos = new List<PropertyInfo>(propertyList);
                        propertyInfos.Add(propertyInfo);
                        // A container whose type is itself marked NonPersistent is kept as a
                        // single leaf instead of being expanded.
                        if (isContainer && propertyInfo.PropertyType.GetCustomAttributes(typeof(NonPersistentAttribute), false).Length == 0)
                        {
                            PropertyFunctions.GetPropertiesSavedToDB(propertyInfo.PropertyType, propertyLists, propertyInfos);
                        }
                        else
                        {
                            propertyLists.Add(propertyInfos);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Joins the chain's property names with '.', e.g. [Meas, U] gives "Meas.U", the same form
        /// the dot-path getters and setters split. An empty chain gives "".
        /// </summary>
        public static string GetFieldName(List<PropertyInfo> p)
        {
            string fieldName = "";
            int i = p.Count;
            if (i > 0)
            {
                fieldName = p[0].Name;
            }
            for (int j = 1; j < i; j++)
            {
                fieldName = fieldName + "." + p[j].Name;
            }
            return fieldName;
        }

        public static void GetByIdent(SmpIdentify ident, ref List<List<PropertyInfo>> props)
        {
            if (props == null)
            {
                return;
            }
            QUADETOR.Lib.CIdentification identifycation = ident.Identifycation;
            // The list changes only when isDeviceType accepts RMG3; otherwise it is returned
            // untouched.
            if (identifycation.isDeviceType(new QUADETOR.Lib.EDeviceType[] { QUADETOR.Lib.EDeviceType.RMG3 }))
            {
                int count = props.Count;
                // When RMG1 is also accepted and SoftwareVersion is 20 or more, the
                // HarmI/ThdIC/fiC/iC/i50C chains are removed and the method returns without the
                // Phase removal below.
                if (identifycation.isDeviceType(new QUADETOR.Lib.EDeviceType[] { QUADETOR.Lib.EDeviceType.RMG1 }) && ident.SoftwareVersion >= 20)
                {
                    for (int i = 0; i < count; i++)
                    {
                        // Only the top-level property name of each chain is compared.
                        string name = props[i][0].Name;
                        if (name.StartsWith("HarmI") || name == "ThdIC" || name == "fiC" || name == "iC" || name == "i50C")
                        {
                            props.RemoveAt(i);
                            i--;
                            // count shrinks along with i, so the loop bound keeps matching the
                            // shortened list.
                            count--;
                        }
                    }
                    return;
                }
                // In every other RMG3 case, chains whose top-level name starts with "Phase" are
                // removed instead.
                for (int j = 0; j < count; j++)
                {
                    string firstName = props[j][0].Name;
                    if (firstName.StartsWith("Phase"))
                    {
                        props.RemoveAt(j);
                        j--;
                        count--;
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as the chain overload, with each PropertyDescEx supplying its name through
        /// GetName.
        /// </summary>
        public static void GetByIdent(SmpIdentify ident, ref List<PropertyDescEx> props)
        {
            if (props != null && ident.Identifycation.isDeviceType(new QUADETOR.Lib.EDeviceType[] { QUADETOR.Lib.EDeviceType.RMG3 }))
            {
                int count = props.Count;
                if (ident.Identifycation.isDeviceType(new QUADETOR.Lib.EDeviceType[] { QUADETOR.Lib.EDeviceType.RMG1 }) && ident.SoftwareVersion >= 20)
                {
                    for (int i = 0; i < count; i++)
                    {
                        string name = props[i].GetName();
                        if (name.StartsWith("HarmI") || name == "ThdIC" || name == "fiC" || name == "iC" || name == "i50C")
                        {
                            props.RemoveAt(i);
                            i--;
                            count--;
                        }
                    }
                    return;
                }
                for (int j = 0; j < count; j++)
                {
                    if (props[j].GetName().StartsWith("Phase"))
                    {
                        props.RemoveAt(j);
                        j--;
                        count--;
                    }
                }
            }
        }
    }
}
