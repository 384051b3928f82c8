/*
 * Describes one named quantity property: its name, unit, group and data type, plus reflection
 * details used at runtime. The constructor builds PropName by joining the optional group and
 * subgroup to the user name. The virtual length, property-building and value-reader members return
 * zero or null here. Static comparers sort and match descriptions by name or by id. Cached
 * attribute constructors and CheckString support emitting and sanitizing text.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml.Serialization;
using QUADETOR.Structures;
using log4net;

namespace ENVIS.Model
{
    public class PropDesc
    {

        public string PropName;
        public string UserName;
        public string Unit;
        public string Group;
        public string SubGroup;
        public DataTypeEnum DataType;
        /// <summary>
        /// XmlIgnore keeps this field and the three fields after it out of XML serialization; only
        /// the public naming, unit and type fields above are written.
        /// </summary>
        [XmlIgnore]
        public Type retType;
        [XmlIgnore]
        internal MethodInfo GetMethod;
        [XmlIgnore]
        public int id;
        [XmlIgnore]
        public PropDesc OldProp;



        public PropDesc()
        { }

        /// <summary>
        /// Non-empty group and subgroup are each followed by an underscore ahead of the user name.
        /// For example, ("Volt", "V", "L1") gives "L1_Volt", and ("Volt", "V") gives "Volt".
        /// Appending to a null string treats it as empty.
        /// </summary>
        public PropDesc(string userName, string unit, string group = null, string subGroup = null)
        {
            UserName = userName;
            Unit = unit;
            Group = group;
            SubGroup = subGroup;
            string name = null;
            if (!string.IsNullOrEmpty(@group))
                name += @group + "_";
            if (!string.IsNullOrEmpty(subGroup))
                name += subGroup + "_";
            name += userName;
            PropName = name;
        }

        public virtual int GetLenAndSet()
        {
            return 0;
        }

        /// <summary>
        /// DB used, offset, type
        /// </summary>
        public virtual (int DBused, int DataOffset, Type type) GetLenFromType()
        {
            return (0, 0, null);
        }

        public virtual FieldBuilder CreateProperty(TypeBuilder tb, List<PropDesc> sortedList)
        {
            return null;
        }

        /// <summary>
        /// Shared MethodAttributes combination that includes SpecialName and HideBySig.
        /// </summary>
        public static readonly MethodAttributes getSetAttr = MethodAttributes.Public | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;

        public static PropComp PropComparer = new PropComp();
        public static IDComp IDComparer = new IDComp();
        /// <summary>
        /// Compare uses culture-sensitive string.CompareTo, while Equals uses ordinal ==. A null
        /// PropName makes Compare and GetHashCode throw NullReferenceException.
        /// </summary>
        public class PropComp : IComparer<PropDesc>, IEqualityComparer<PropDesc>
        {
            public int Compare(PropDesc x, PropDesc y)
            {
                return x.PropName.CompareTo(y.PropName);
            }
            public bool Equals(PropDesc x, PropDesc y)
            {
                return x.PropName == y.PropName;
            }
            public int GetHashCode(PropDesc obj)
            {
                return obj.PropName.GetHashCode();
            }
        }
        /// <summary>
        /// Two descriptions with the same id count as equal here even when their names differ.
        /// </summary>
        public class IDComp : IComparer<PropDesc>, IEqualityComparer<PropDesc>
        {
            public int Compare(PropDesc x, PropDesc y)
            {
                return x.id.CompareTo(y.id);
            }
            public bool Equals(PropDesc x, PropDesc y)
            {
                return x.id == y.id;
            }
            public int GetHashCode(PropDesc obj)
            {
                return obj.id.GetHashCode();
            }
        }

        public virtual bool Equals(PropDesc obj)
        {
            return true;
        }

        public override string ToString()
        {
            return PropName;
        }

        public static string CheckString(string str)
        {
            if (str == null)
                return null;
            int len = str.Length;
            var result = "";
            for (int i = 0; i < len; i++)
            {
                var c = str[i];
                if (c >= 0 && c <= 31 // NetAnalyse can't handle char < 32
                    && c != '\t' && c != '\n' && c != '\r') // NetAnalyse can handle tab, CR, LF
                    result += "_";
                else
                    result += c;
            }
            if (result != str)
            {
                UniTypeDescription.Log.Error("Unsupported Char detected. Original string: '" + str + "' Corrected string: '" + result + "'");
            }
            return result;
        }

        /// <summary>
        /// These are looked up once by exact parameter signature; GetConstructor yields null if no
        /// constructor matches.
        /// </summary>
        public static readonly ConstructorInfo QAtrC = typeof(QuantityDescriptAttribute).GetConstructor(new Type[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(DataTypeEnum), typeof(bool) });
        public static readonly ConstructorInfo QAtrAC = typeof(QuantityDescriptArrayAttribute).GetConstructor(new Type[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(DataTypeEnum), typeof(int[]), typeof(RetTyp) });
        public static readonly ConstructorInfo SourceAtrC = typeof(SourceIDsAttribute).GetConstructor(new Type[] { typeof(int[]) });

        public virtual GetVal GetMSILVal(UniTypeDescription typeDesc, int index)
        {
            return null;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so retType, GetMethod and OldProp still refer to
        /// the same objects as the original.
        /// </summary>
        public PropDesc Clone()
        {
            return this.MemberwiseClone() as PropDesc;
        }
    }
}
