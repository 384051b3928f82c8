// Stand-in for DevExpress XPO (not served by any registry): evaluation helpers of the in-memory criteria.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace DevExpress.Data.Filtering.Helpers
{
    /// <summary>Reads property paths and compares values for the in-memory criteria.</summary>
    public static class CriteriaEvaluator
    {
        static readonly System.Collections.Concurrent.ConcurrentDictionary<Tuple<Type, string>, MemberInfo> members =
            new System.Collections.Concurrent.ConcurrentDictionary<Tuple<Type, string>, MemberInfo>();

        /// <summary>Reads a dotted property path ("key.Time") from an object, property or field at each step.</summary>
        public static object GetPath(object target, string path)
        {
            object cur = target;
            foreach (string part in path.Split('.'))
            {
                if (cur == null) return null;
                MemberInfo m = members.GetOrAdd(Tuple.Create(cur.GetType(), part), k => DevExpress.Xpo.Metadata.XPClassInfo.FindClrMember(k.Item1, k.Item2));
                if (m == null) throw new InvalidOperationException("Property '" + part + "' not found on " + cur.GetType().FullName);
                PropertyInfo p = m as PropertyInfo;
                cur = p != null ? p.GetValue(cur, null) : ((FieldInfo)m).GetValue(cur);
            }
            return cur;
        }

        public static bool ToBool(object v)
        {
            if (v == null || v is DBNull) return false;
            if (v is bool) return (bool)v;
            return Convert.ToBoolean(v, CultureInfo.InvariantCulture);
        }

        static bool IsNumeric(object v)
        {
            if (v == null) return false;
            switch (Type.GetTypeCode(v.GetType()))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16: case TypeCode.Int32: case TypeCode.UInt32:
                case TypeCode.Int64: case TypeCode.UInt64: case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal: return true;
            }
            return false;
        }

        static object Normalize(object v)
        {
            if (v is DBNull) return null;
            if (v is Enum) return Convert.ToInt64(v);
            if (v is char) return v.ToString();
            return v;
        }

        /// <summary>A persistent object compared with a plain value stands for its key value.</summary>
        static void KeyOfReference(ref object a, ref object b)
        {
            bool pa = a is DevExpress.Xpo.IXPSimpleObject, pb = b is DevExpress.Xpo.IXPSimpleObject;
            if (pa && !pb && b != null) a = KeyOf(a);
            else if (pb && !pa && a != null) b = KeyOf(b);
        }

        static object KeyOf(object o)
        {
            var key = ((DevExpress.Xpo.IXPSimpleObject)o).ClassInfo.KeyProperty;
            return key == null ? o : key.GetValue(o);
        }

        public static bool AreEqual(object a, object b)
        {
            KeyOfReference(ref a, ref b);
            a = Normalize(a); b = Normalize(b);
            if (a == null || b == null) return a == null && b == null;
            if (IsNumeric(a) && IsNumeric(b)) return Compare(a, b) == 0;
            if (a.GetType() != b.GetType() && a is IConvertible && b is IConvertible)
            {
                try { return Compare(a, b) == 0; } catch { return false; }
            }
            if (a is byte[] && b is byte[]) return ((byte[])a).SequenceEqual((byte[])b);
            return a.Equals(b);
        }

        public static int Compare(object a, object b)
        {
            KeyOfReference(ref a, ref b);
            a = Normalize(a); b = Normalize(b);
            if (a == null) return b == null ? 0 : -1;
            if (b == null) return 1;
            if (IsNumeric(a) && IsNumeric(b))
            {
                if (a is double || b is double || a is float || b is float)
                    return Convert.ToDouble(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(b, CultureInfo.InvariantCulture));
                return Convert.ToDecimal(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(b, CultureInfo.InvariantCulture));
            }
            if (a is string && b is string) return string.CompareOrdinal((string)a, (string)b);
            if (a.GetType() != b.GetType() && b is IConvertible)
            {
                if (a is DateTime) b = Convert.ToDateTime(b, CultureInfo.InvariantCulture);
                else if (b is DateTime) a = Convert.ToDateTime(a, CultureInfo.InvariantCulture);
                else if (a is string) b = Convert.ToString(b, CultureInfo.InvariantCulture);
                else b = Convert.ChangeType(b, a.GetType(), CultureInfo.InvariantCulture);
            }
            IComparable c = a as IComparable;
            if (c != null) return c.CompareTo(b);
            return a.Equals(b) ? 0 : -1;
        }

        public static bool Like(object value, object pattern)
        {
            if (value == null || pattern == null) return false;
            string rx = "^" + System.Text.RegularExpressions.Regex.Escape(Convert.ToString(pattern)).Replace("%", ".*").Replace("_", ".") + "$";
            return System.Text.RegularExpressions.Regex.IsMatch(Convert.ToString(value), rx, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
        }

        /// <summary>The sum of two values, in the type of the values (int + int stays int, as a database SUM does).</summary>
        public static object Add(object a, object b)
        {
            a = Normalize(a); b = Normalize(b);
            if (a is int && b is int) return (int)a + (int)b;
            if (a is decimal || b is decimal) return Convert.ToDecimal(a, CultureInfo.InvariantCulture) + Convert.ToDecimal(b, CultureInfo.InvariantCulture);
            if (a is double || b is double || a is float || b is float) return Convert.ToDouble(a, CultureInfo.InvariantCulture) + Convert.ToDouble(b, CultureInfo.InvariantCulture);
            return Convert.ToInt64(a, CultureInfo.InvariantCulture) + Convert.ToInt64(b, CultureInfo.InvariantCulture);
        }
    }
}
