// Stand-in for DevExpress XPO (not served by any registry): class and member metadata read from the types by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Xpo.DB;

namespace DevExpress.Xpo.Metadata
{
    /// <summary>The class infos of the persistent types, one per type.</summary>
    public abstract class XPDictionary
    {
        readonly Dictionary<Type, XPClassInfo> classes = new Dictionary<Type, XPClassInfo>();

        public XPClassInfo GetClassInfo(Type classType)
        {
            lock (classes)
            {
                XPClassInfo ci;
                if (!classes.TryGetValue(classType, out ci))
                    classes[classType] = ci = new XPClassInfo(classType);
                return ci;
            }
        }
    }

    public class ReflectionDictionary : XPDictionary
    {
    }

    /// <summary>What XPO knows of one class: its members (public properties and fields, and members marked Persistent), its key, its table.</summary>
    public class XPClassInfo
    {
        List<XPMemberInfo> members;

        internal XPClassInfo(Type classType) { ClassType = classType; }

        public Type ClassType { get; private set; }
        public string FullName { get { return ClassType.FullName; } }

        public string TableName
        {
            get
            {
                PersistentAttribute p = (PersistentAttribute)Attribute.GetCustomAttribute(ClassType, typeof(PersistentAttribute), false);
                return p != null && !string.IsNullOrEmpty(p.MapTo) ? p.MapTo : ClassType.Name;
            }
        }

        public IList<XPMemberInfo> Members
        {
            get
            {
                if (members != null) return members;
                List<XPMemberInfo> list = new List<XPMemberInfo>();
                HashSet<string> seen = new HashSet<string>();
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type cur = ClassType; cur != null && cur != typeof(object) && cur != typeof(XPLiteObject) && cur != typeof(XPBaseObject) && cur != typeof(PersistentBase); cur = cur.BaseType)
                {
                    foreach (PropertyInfo p in cur.GetProperties(flags))
                    {
                        if (p.GetIndexParameters().Length > 0 || seen.Contains(p.Name)) continue;
                        MethodInfo get = p.GetGetMethod(true);
                        if (get == null || (!get.IsPublic && !p.IsDefined(typeof(PersistentAttribute), true))) continue;
                        seen.Add(p.Name);
                        list.Add(new XPMemberInfo(this, p.Name, new MemberInfo[] { p }));
                    }
                    foreach (FieldInfo f in cur.GetFields(flags))
                    {
                        if (seen.Contains(f.Name)) continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(PersistentAttribute), true) && !f.IsDefined(typeof(KeyAttribute), true)) continue;
                        seen.Add(f.Name);
                        list.Add(new XPMemberInfo(this, f.Name, new MemberInfo[] { f }));
                    }
                }
                members = list;
                return members;
            }
        }

        public IEnumerable<XPMemberInfo> PersistentProperties { get { return Members.Where(m => m.IsPersistent); } }
        XPMemberInfo keyProperty;
        bool keyFound;

        public XPMemberInfo KeyProperty
        {
            get
            {
                if (!keyFound) { keyProperty = Members.FirstOrDefault(m => m.IsKey); keyFound = true; }
                return keyProperty;
            }
        }

        internal static MemberInfo FindClrMember(Type t, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type cur = t; cur != null; cur = cur.BaseType)
            {
                PropertyInfo p = cur.GetProperties(flags).FirstOrDefault(x => x.Name == name && x.GetIndexParameters().Length == 0);
                if (p != null) return p;
                FieldInfo f = cur.GetField(name, flags);
                if (f != null) return f;
            }
            return null;
        }

        /// <summary>A member by name, or by a path such as "key.Time" (the members walked one after the other).</summary>
        readonly System.Collections.Concurrent.ConcurrentDictionary<string, XPMemberInfo> found = new System.Collections.Concurrent.ConcurrentDictionary<string, XPMemberInfo>();

        public XPMemberInfo FindMember(string memberName)
        {
            if (string.IsNullOrEmpty(memberName)) return null;
            return found.GetOrAdd(memberName, LookUpMember);
        }

        XPMemberInfo LookUpMember(string memberName)
        {
            XPMemberInfo m = Members.FirstOrDefault(x => x.Name == memberName);
            if (m != null) return m;
            List<MemberInfo> chain = new List<MemberInfo>();
            Type t = ClassType;
            foreach (string part in memberName.Split('.'))
            {
                MemberInfo mi = FindClrMember(t, part);
                if (mi == null) return null;
                chain.Add(mi);
                t = mi is PropertyInfo ? ((PropertyInfo)mi).PropertyType : ((FieldInfo)mi).FieldType;
            }
            return new XPMemberInfo(this, memberName, chain.ToArray());
        }

        public XPMemberInfo GetMember(string memberName)
        {
            XPMemberInfo m = FindMember(memberName);
            if (m == null) throw new Exceptions.PropertyMissingException(FullName, memberName);
            return m;
        }

        /// <summary>
        /// Builds a new DBTable on every read, holding only one column per persistent member with
        /// its mapped name and DbType name; XPO's own table also carries the primary key, indexes
        /// and foreign keys.
        /// </summary>
        public DBTable Table
        {
            get
            {
                DBTable t = new DBTable(TableName);
                foreach (XPMemberInfo m in PersistentProperties)
                    t.Columns.Add(new DBColumn(m.MappingField, m.DbType));
                return t;
            }
        }

        public override string ToString() { return FullName; }
    }

    /// <summary>What XPO knows of one member (or member path): its type, its attributes, and how to read and write it.</summary>
    public class XPMemberInfo
    {
        readonly MemberInfo[] chain;

        internal XPMemberInfo(XPClassInfo owner, string name, MemberInfo[] chain)
        {
            Owner = owner;
            Name = name;
            this.chain = chain;
            MemberInfo last = chain[chain.Length - 1];
            PropertyInfo p = last as PropertyInfo;
            IsReadOnly = p != null ? p.GetSetMethod(true) == null : ((FieldInfo)last).IsInitOnly;
        }

        public string Name { get; private set; }
        public XPClassInfo Owner { get; private set; }
        public bool IsReadOnly { get; private set; }
        public Type DeclaringType { get { return chain[0].DeclaringType; } }

        public Type MemberType
        {
            get { MemberInfo last = chain[chain.Length - 1]; return last is PropertyInfo ? ((PropertyInfo)last).PropertyType : ((FieldInfo)last).FieldType; }
        }

        public Attribute FindAttributeInfo(Type attributeType) { return Attribute.GetCustomAttribute(chain[chain.Length - 1], attributeType, true); }

        public bool IsKey { get { return FindAttributeInfo(typeof(KeyAttribute)) != null; } }
        public bool IsAutoGenerate { get { KeyAttribute k = FindAttributeInfo(typeof(KeyAttribute)) as KeyAttribute; return k != null && k.AutoGenerate; } }
        public bool IsCollection { get { return typeof(XPBaseCollection).IsAssignableFrom(MemberType); } }
        public bool IsPersistent { get { return FindAttributeInfo(typeof(NonPersistentAttribute)) == null && !IsReadOnly && !IsCollection; } }
        public string DbType { get { DbTypeAttribute d = FindAttributeInfo(typeof(DbTypeAttribute)) as DbTypeAttribute; return d == null ? null : d.DbColumnTypeName; } }
        public string MappingField { get { PersistentAttribute p = FindAttributeInfo(typeof(PersistentAttribute)) as PersistentAttribute; return p != null && !string.IsNullOrEmpty(p.MapTo) ? p.MapTo : Name; } }

        static object Read(MemberInfo m, object target)
        {
            PropertyInfo p = m as PropertyInfo;
            return p != null ? p.GetValue(target, null) : ((FieldInfo)m).GetValue(target);
        }

        public object GetValue(object theObject)
        {
            object cur = theObject;
            foreach (MemberInfo m in chain)
            {
                if (cur == null) return null;
                cur = Read(m, cur);
            }
            return cur;
        }

        /// <summary>Writes the member; along a path through structs the changed struct is written back up the chain.</summary>
        public void SetValue(object theObject, object theValue)
        {
            object[] holders = new object[chain.Length];
            object cur = theObject;
            for (int i = 0; i < chain.Length - 1; i++)
            {
                holders[i] = cur;
                cur = Read(chain[i], cur);
                if (cur == null) return;
            }
            holders[chain.Length - 1] = cur;
            object value = theValue;
            for (int i = chain.Length - 1; i >= 0; i--)
            {
                Write(chain[i], holders[i], value);
                value = holders[i];
                if (!(value is ValueType)) break;
            }
        }

        static void Write(MemberInfo m, object target, object value)
        {
            PropertyInfo p = m as PropertyInfo;
            Type t = p != null ? p.PropertyType : ((FieldInfo)m).FieldType;
            if (value != null && !t.IsInstanceOfType(value))
            {
                Type u = Nullable.GetUnderlyingType(t) ?? t;
                value = u.IsEnum ? Enum.ToObject(u, value) : Convert.ChangeType(value, u, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (p != null) p.SetValue(target, value, null);
            else ((FieldInfo)m).SetValue(target, value);
        }

        public override string ToString() { return Name; }
    }
}
