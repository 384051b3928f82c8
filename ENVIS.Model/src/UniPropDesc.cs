/*
 * Describes one field of a record: how its CLR type maps to a byte size, to reader and writer
 * method names, and to a public field plus a "_C" property emitted with Reflection.Emit into a
 * type being built. GetLenAndSet must run before CreateProperty, because it sets retType,
 * lenBytes, appendStr, readStr and can clear BigEndian, and the emitters read that state.
 * CreateProperty stores the defined field in fb and, for most scalars, the getter in GetMethod.
 * GetMSILVal then returns an accessor that reads through that getter, through fb, or through one
 * float inside a byte-array field. AInd, TypeSer, Equals and Clone cover text form, XML round
 * trips and comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml.Serialization;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace ENVIS.Model
{
    /// <summary>
    /// Project specific generic property description
    /// </summary>
    public class UniPropDesc : PropDesc
    {
        /// <summary>
        /// Type of property field
        /// </summary>
        [XmlIgnore]
        public Type Type;

        /// <summary>
        /// When reading/writing to byte array, true if big endian.
        /// </summary>
        public bool BigEndian;

        /// <summary>
        /// Info field one. Which bits are set to values.
        /// </summary>
        public byte info;

        /// <summary>
        /// Info field two. Which bits are set to new values.
        /// </summary>
        public byte info2;

        /// <summary>
        /// Length of byte array or string
        /// </summary>
        public ushort len;

        /// <summary>
        /// Length of object in bytes
        /// </summary>
        [XmlIgnore]
        public int lenBytes;

        /// <summary>
        /// If not null the array will be wrapped into mora properties
        /// </summary>
        [XmlIgnore]
        public int[] ArrayIndexes;

        /// <summary>
        /// Appending method name
        /// </summary>
        [XmlIgnore]
        internal string appendStr;

        /// <summary>
        /// Reading method name
        /// </summary>
        [XmlIgnore]
        internal string readStr;

        /// <summary>
        /// Calculation multiplication
        /// </summary>
        public float mul = 1; // multiplication value for feature calculation

        /// <summary>
        /// Data field in compiled and constructed type
        /// </summary>
        private FieldBuilder fb = null;

        /// <summary>
        /// Temparory object allocated for generating data structures. Basically a placeholder object.
        /// </summary>
        [XmlIgnore]
        public object Tag;

        #region Constructors

        /// <summary>
        /// Standard constructor creates basic property description without info
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="PropName"></param>
        /// <param name="UserName"></param>
        /// <param name="Unit"></param>
        /// <param name="Group"></param>
        /// <param name="SubGroup"></param>
        /// <param name="mul"></param>
        public UniPropDesc(Type Type, string PropName, string UserName, string Unit, string Group, string SubGroup, float mul) :
            this(Type, PropName, UserName, Unit, Group, SubGroup, mul, DataTypeEnum.Custom)
        { }

        /// <summary>
        /// Standard constructor creates basic property description without info
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="PropName"></param>
        /// <param name="UserName"></param>
        /// <param name="Unit"></param>
        /// <param name="Group"></param>
        /// <param name="SubGroup"></param>
        /// <param name="mul"></param>
        public UniPropDesc(Type Type, string PropName, string UserName, string Unit, string Group, string SubGroup, float mul, DataTypeEnum DataType)
        {
			// CheckString is applied to every text argument before storing it. PropName is taken
			// from the caller here, not built from the group names.
			this.Type=Type;
			this.PropName = CheckString(PropName);
			this.UserName = CheckString(UserName);
            this.Unit = CheckString(Unit);
            this.Group = CheckString(Group);
            this.SubGroup = CheckString(SubGroup);
            this.mul = mul;
            this.DataType = DataType;
        }

        /// <summary>
        /// Builds PropName from the groups, with the info bytes and length stored as given. For
        /// example, Group "Status", SubGroup null and UserName "Flags" give PropName
        /// "Status_Flags".
        /// </summary>
        public UniPropDesc(Type Type, string UserName, string Unit, string Group, string SubGroup, float mul, DataTypeEnum DataType, byte inf1, byte inf2, ushort len = 0)
        {
            this.Type = Type;
            this.UserName = CheckString(UserName);
            this.Unit = CheckString(Unit);
            this.Group = CheckString(Group);
            this.SubGroup = CheckString(SubGroup);
            this.mul = mul;
            this.DataType = DataType;
            this.info = inf1;
            this.info2 = inf2;
            this.len = len;

            // PropName starts as null, and += on null yields just the appended text. The emptiness
            // tests use the raw arguments, but the appended text is the CheckString result. When
            // both groups are empty, PropName is only the UserName.
            PropName = null;
            if (!string.IsNullOrEmpty(Group))
                PropName += this.Group + "_";
            if (!string.IsNullOrEmpty(SubGroup))
                PropName += this.SubGroup + "_";
            PropName += this.UserName;
        }

        /// <summary>
        /// Property named Group_SubGroup_UserName with no info bits.
        /// </summary>
        public UniPropDesc(Type Type, string UserName, string Unit, string Group, string SubGroup = null, float mul = 1f, DataTypeEnum DataType = DataTypeEnum.Custom)
            : this(Type, UserName, Unit, Group, SubGroup, mul, DataType, 0, 0, 0)
        { }

        /// <summary>
        /// Required for XML deserialization. 
        /// </summary>
        public UniPropDesc(){}


        #endregion


        public string TypeSer
        { 
            get { return Type == null ? null : Type.FullName; }
            set { Type = Type.GetType(value); }
        }

        /// <summary>
        /// ArrayIndexes in string - used by dataset viewer
        /// </summary>
        public string AInd
        {
            // Compresses ascending runs of consecutive indexes into ranges. For example,
            // {1,2,3,7,9,10} gives "1-3;7;9-10". A null array gives null and an empty array gives
            // "".
            get
            {
                if (ArrayIndexes == null)
                    return null;

                int p = ArrayIndexes.Length;
                if (p == 0)
                    return "";
                string s = "";
                int i, j, start;
                // i tracks the previous index and start tracks where the current run began. A gap
                // other than +1 closes the run, so descending or repeated values each form their
                // own entry.
                i = start = ArrayIndexes[0];
                for (int k = 1; k < p; k++)
                {
                    j = ArrayIndexes[k];
                    if (j - i != 1)
                    {
                        s += start == i ? i.ToString() + ";" : start.ToString() + "-" + i.ToString() + ";";
                        start = j;
                    }
                    i = j;
                }
                // The last run is never closed inside the loop, so it is emitted here without a
                // trailing ';'.
                s += start == i ? i.ToString() : start.ToString() + "-" + i.ToString();
                return s;
            }
            set
            {
                // Inverse of the getter. For example, "1-3;7" gives {1,2,3,7}. Pieces that do not
                // parse are dropped. A reversed range such as "5-3" adds nothing. Only the first
                // two parts of "a-b-c" are used.
                List<int> lInd = new List<int>();
                string[] sarr;
                int i, j;
                foreach (string s in value.Split(new char[] { ';' }))
                {
                    sarr = s.Split(new char[] { '-' });
                    if (sarr.Length == 1)
                    {
                        if (int.TryParse(sarr[0], out i))
                            lInd.Add(i);
                    }
                    else
                    {
                        if (int.TryParse(sarr[0], out i) && int.TryParse(sarr[1], out j))
                            for (int k = i; k <= j; k++)
                                lInd.Add(k);
                    }
                }
                // Replaces the array completely, so the parsed text fully defines the index list.
                ArrayIndexes = lInd.ToArray();
            }
        }

        /// <summary>
        /// Emits a read-only property for one array element. visIndex only names the property,
        /// while ArrayInd is the element position in the raw byte field. For example, ArrayIndexes
        /// {5,7} give "Name5_C" reading element 0 and "Name7_C" reading element 1.
        /// </summary>
        private void AddArrayProp(TypeBuilder tb, int visIndex, int ArrayInd, FieldBuilder fb)
        {
            string propName = PropName + visIndex.ToString() + "_C";
            PropertyBuilder pb = tb.DefineProperty(propName, PropertyAttributes.HasDefault, retType, null);
            MethodBuilder gb = tb.DefineMethod("get_" + propName, getSetAttr, retType, Type.EmptyTypes);

            ILGenerator il = gb.GetILGenerator();

            // Works on a local copy of BigEndian so that forcing it off for single-byte elements
            // leaves the field untouched.
            bool BE = BigEndian;
            string valTyp = null;
            int p = 0;

            // Chooses the ByteArray reader suffix, the element size p in bytes, and the retType
            // that the conversion and scaling steps below depend on.
            if (Type == typeof(float[]))
            {
                valTyp = "float";
                p = 4;
                retType = typeof(float);
            }
            else if (Type == typeof(double[]))
            {
                valTyp = "double";
                p = 8;
                retType = typeof(double);
            }
            else if (Type == typeof(uint[]))
            {
                valTyp = "u32";
                p = 4;
                retType = typeof(uint);
            }
            else if (Type == typeof(ushort[]))
            {
                valTyp = "u16";
                p = 2;
                retType = typeof(float);
            }
            else if (Type == typeof(byte[]))
            {
                BE = false;
                valTyp = "u8";
                p = 1;
                retType = typeof(float);
            }
            else if (Type == typeof(int[]))
            {
                valTyp = "s32";
                p = 4;
                retType = typeof(float);
            }
            else if (Type == typeof(short[]))
            {
                valTyp = "s16";
                p = 2;
                retType = typeof(float);
            }
            else if (Type == typeof(sbyte[]))
            {
                BE = false;
                valTyp = "s8";
                p = 1;
                retType = typeof(float);
            }
            // Only multi-byte elements get the "_BE" reader, because both byte branches cleared
            // BE.
            if (BE)
                valTyp += "_BE";

            ConstructorInfo cBAInfo = typeof(ByteArray).GetConstructor(new Type[] { typeof(byte[]) });
            il.Emit(OpCodes.Ldarg_0);
            il.Emit (OpCodes.Ldfld, fb);
            il.Emit(OpCodes.Newobj, cBAInfo);
            // The getter wraps the field's bytes in a new ByteArray and reads at byte offset
            // ArrayInd * p. For example, element 3 of a double array is read at byte 24.
            il.Emit(OpCodes.Ldc_I4, ArrayInd * p);
            MethodInfo readMeth = typeof(ByteArray).GetMethod("read_" + valTyp, new Type[] { typeof(int) });
            il.Emit(OpCodes.Call, readMeth);
                        
            // Widens the read value to float unless the source array already holds floats. For
            // uint arrays retType is uint, so the value is returned without conversion.
            if (retType == typeof(float) )
            {
                if (Type != typeof(float[]))
                    il.Emit(OpCodes.Conv_R4);
            } 
            else if ( retType  == typeof(double)) {
                if (Type != typeof(double[]))
                    il.Emit(OpCodes.Conv_R8);
            }

            // Scaling is emitted only when mul differs from 1. The constant's width follows
            // retType, so double getters multiply by an 8-byte constant.
            if (this.mul != 1.0f)
            {
                if (retType == typeof(double))
                    il.Emit(OpCodes.Ldc_R8, (double)this.mul);
                else
                    il.Emit(OpCodes.Ldc_R4, this.mul);
                il.Emit(OpCodes.Mul);
            }

            il.Emit(OpCodes.Ret);
            pb.SetGetMethod(gb);

            // The attribute carries UserName with visIndex appended (for example "Temp5") and the
            // original BigEndian, not the local copy.
            CustomAttributeBuilder cab = new CustomAttributeBuilder(PropDesc.QAtrC, new object[] { UserName + visIndex.ToString(), Unit, Group, SubGroup, DataType, BigEndian });
            pb.SetCustomAttribute(cab);
        }

        /// <summary>
        /// Handles an array with no index list. A float array gets one property returning the whole
        /// decoded float array. A uint array is delegated to AddArrayPropN with every index listed.
        /// Any other element type gets no property, only the raw byte field.
        /// </summary>
        private void AddArrayProp(TypeBuilder tb, FieldBuilder fb)
        {
            string valTyp = null;
            if (Type == typeof(float[]))
            {
                valTyp = "floatArray";
                retType = typeof(float[]);
            }
            else if (Type == typeof(uint[]))
            {
                // Builds the indexes 1..len. For example, len 3 gives {1,2,3}.
                int[] arInd = new int[len];
                for (int i = 0; i < len; i++)
                    arInd[i] = i + 1;
                AddArrayPropN(tb, len, arInd, fb);
                return;
            }
            else
                return;

            // Here retType is float[], so the suffix reflects the field's own endianness, giving
            // "read_floatArray" or "read_floatArray_BE".
            if (BigEndian)
                valTyp += "_BE";

            string propName = PropName + "_C";
            PropertyBuilder pb = tb.DefineProperty(propName, PropertyAttributes.HasDefault, retType, null);

            MethodBuilder gb = tb.DefineMethod("get_" + propName, getSetAttr, retType, Type.EmptyTypes);

            ILGenerator il = gb.GetILGenerator();

            ConstructorInfo cBAInfo = typeof(ByteArray).GetConstructor(new Type[] { typeof(byte[]) });
            il.Emit(OpCodes.Ldarg_0);
            il.Emit (OpCodes.Ldfld, fb);
            il.Emit(OpCodes.Newobj, cBAInfo);
            // The reader receives len, the element count, as its int argument instead of a byte
            // offset.
            il.Emit(OpCodes.Ldc_I4, (int)len);
            MethodInfo readMeth = typeof(ByteArray).GetMethod("read_" + valTyp, new Type[] { typeof(int) });
            il.Emit(OpCodes.Call, readMeth);
            il.Emit(OpCodes.Ret);
            pb.SetGetMethod(gb);

            CustomAttributeBuilder cab = new CustomAttributeBuilder(PropDesc.QAtrC, new object[] { UserName, Unit, Group, SubGroup, DataType, BigEndian });
            pb.SetCustomAttribute(cab);
        }
        

        /// <summary>
        /// Adding array
        /// </summary>
        /// <param name="tb"></param>
        /// <param name="len"></param>
        /// <param name="ArrayInd"></param>
        /// <param name="fb"></param>
        private void AddArrayPropN(TypeBuilder tb, int len, int[] ArrayInd, FieldBuilder fb)
        {
            // The RetTyp tag records element kind and endianness inside the attribute, so later
            // consumers can decode the raw bytes. Element types other than float, double and uint
            // return without defining any property.
            RetTyp retT = RetTyp.FloatArr;
            if (Type == typeof(float[]))
                retT = BigEndian ? RetTyp.FloatArr_BE : RetTyp.FloatArr;
            else if (Type == typeof(double[]))
                retT = BigEndian ? RetTyp.DoubleArr_BE : RetTyp.DoubleArr;
            else if (Type == typeof(uint[]))
                retT = BigEndian ? RetTyp.UIntArr_BE : RetTyp.UIntArr;
            else
                return;

            int numIndex = ArrayInd.Length;
            // Drops indexes beyond len. For example, len 4 with 6 indexes keeps the first 4.
            // Array.Resize replaces only this method's reference, so the ArrayIndexes field keeps
            // its full list.
            if (len < numIndex)
            {
                Array.Resize(ref ArrayInd, len);
                numIndex = len;
            }

            // Exposes the raw byte array unchanged through both getter and setter. Decoding is
            // left to whoever reads the attribute's index list and RetTyp.
            PropertyBuilder pb = tb.DefineProperty(PropName + "_C", PropertyAttributes.HasDefault, typeof(byte[]), null);

            MethodBuilder mb1 = tb.DefineMethod("get_" + PropName + "_C", getSetAttr, typeof(byte[]), Type.EmptyTypes);
            // Recording the getter makes GetMSILVal return a MethodVal for this property instead
            // of a FieldVal.
            this.GetMethod = mb1;
            ILGenerator il = mb1.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, fb);
            il.Emit(OpCodes.Ret);
            pb.SetGetMethod(mb1);

            MethodBuilder mb2 = tb.DefineMethod("set_" + PropName + "_C", getSetAttr, null, new Type[] { typeof(byte[]) });

            ILGenerator ilSet = mb2.GetILGenerator();
            ilSet.Emit(OpCodes.Ldarg_0);
            ilSet.Emit(OpCodes.Ldarg_1);
            ilSet.Emit(OpCodes.Stfld, fb);
            ilSet.Emit(OpCodes.Ret);
            pb.SetSetMethod(mb2);            
     
            // This attribute type differs from the scalar one: it carries the index list and the
            // RetTyp tag in place of BigEndian.
            CustomAttributeBuilder cab = new CustomAttributeBuilder(PropDesc.QAtrAC, new object[] { UserName, Unit, Group, SubGroup, DataType, ArrayInd, retT });
            pb.SetCustomAttribute(cab);
        }

        /// <summary>
        /// Adding string property
        /// </summary>
        /// <param name="tb"></param>
        /// <param name="fb"></param>
        /// <param name="fnc"></param>
        /// <param name="nUnit"></param>
        /// <returns></returns>
        private FieldBuilder AddStringProp(TypeBuilder tb, FieldBuilder fb, string fnc, string nUnit)
        {
            // Emits a read-only string property. The getter loads the field and passes it to the
            // static UniArchiveBase method named by fnc. nUnit replaces Unit in the attribute. The
            // same field builder is returned so CreateProperty can hand it back.
            PropertyBuilder pb = tb.DefineProperty(PropName + "_C", PropertyAttributes.HasDefault, typeof(string), null);
            MethodBuilder gb = tb.DefineMethod("get_" + PropName + "_C", getSetAttr, typeof(string), Type.EmptyTypes);

            ILGenerator il = gb.GetILGenerator();

            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, fb);

            // The overload is chosen by the field's own type, so fnc must have a static overload
            // taking exactly that type.
            MethodInfo getLogMeth = typeof(UniArchiveBase).GetMethod(fnc, new Type[] { fb.FieldType });
            il.Emit(OpCodes.Call, getLogMeth);
            il.Emit(OpCodes.Ret);

            pb.SetGetMethod(gb);

            CustomAttributeBuilder cab = new CustomAttributeBuilder(PropDesc.QAtrC, new object[] { UserName, nUnit, Group, SubGroup, DataType, BigEndian });
            pb.SetCustomAttribute(cab);
            return fb;
        }

        /// <summary>
        /// Emits a read-only DateTime property for a uint field that holds a seconds-scale value.
        /// The getter scales it to milliseconds, converts it with QUADETORTime and returns local
        /// time.
        /// </summary>
        private FieldBuilder AddShortTimeProp(TypeBuilder tb, FieldBuilder fb)
        {
            PropertyBuilder pb = tb.DefineProperty(PropName + "_C", PropertyAttributes.HasDefault, typeof(DateTime), null);
            MethodBuilder gb = tb.DefineMethod("get_" + PropName + "_C", getSetAttr, typeof(DateTime), Type.EmptyTypes);

            ILGenerator il = gb.GetILGenerator();
            LocalBuilder dtLocBld = il.DeclareLocal(typeof(DateTime));

            // The multiply is done in 64 bits after widening the field with Conv_U8. A stored
            // 5,000,000 therefore becomes 5,000,000,000 without wrapping at 32 bits.
            il.Emit(OpCodes.Ldc_I8, (long)1000);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, fb);
            il.Emit(OpCodes.Conv_U8);
            il.Emit(OpCodes.Mul);

            MethodInfo msTimeInfo = typeof(QUADETORTime).GetMethod("milisecondsToTime",
                                    new Type[] { typeof(UInt64) });
            il.Emit(OpCodes.Call, msTimeInfo);

            // ToLocalTime is an instance method on a value type, so the result is stored in a
            // local and the call is made on that local's address.
            il.Emit(OpCodes.Stloc, dtLocBld);
            il.Emit(OpCodes.Ldloca_S, dtLocBld);
            msTimeInfo = typeof(DateTime).GetMethod("ToLocalTime",
                                                    Type.EmptyTypes);
            il.Emit(OpCodes.Call, msTimeInfo);
            il.Emit(OpCodes.Ret);

            pb.SetGetMethod(gb);

            CustomAttributeBuilder cab = new CustomAttributeBuilder(PropDesc.QAtrC, new object[] { UserName, Unit, Group, SubGroup, DataType, BigEndian });
            pb.SetCustomAttribute(cab);
            return fb;
        }

        /// <summary>
        /// The property shape follows Type and the naming fields. Array types get a public byte[]
        /// field holding raw bytes. Scalars get a public field of Type itself, and the first
        /// matching special case replaces the general read/write property.
        /// </summary>
        public override FieldBuilder CreateProperty(TypeBuilder tb, List<PropDesc> sortedList)
        {
            if (Type.IsArray)
            {
                // The field keeps PropName, and every emitted property adds a suffix, so field and
                // property names never collide.
                fb = tb.DefineField(PropName, typeof(byte[]), FieldAttributes.Public);

                if (ArrayIndexes == null)
                    AddArrayProp(tb, fb);
                else
                {
                    // With an index list, float, double and uint arrays become one byte[] property
                    // whose attribute lists the indexes. Other element types get one property per
                    // listed index.
                    if (Type == typeof(float[]) || Type == typeof(double[]) || Type == typeof(uint[]))
                        AddArrayPropN(tb, len, ArrayIndexes, fb);
                    else
                    {
                        // This local len shadows the field. It limits the property count to the
                        // shorter of the index list and the element count; for example, 10 indexes
                        // with len 4 give 4 properties.
                        int len = Math.Min(ArrayIndexes.Length, this.len);

                        for (int i = 0; i < len; i++)
                            AddArrayProp(tb, ArrayIndexes[i], i, fb);
                    }
                }
            }
            else
            {
                fb = tb.DefineField(PropName, Type, FieldAttributes.Public);

                // The checks run in this order and the first match returns a read-only string or
                // time property without a setter. Phase matches on UserName alone, for any Unit or
                // Group.
                if (Unit == "LOG")
                    return AddStringProp(tb, fb, "GetLog", "LOG");

                if (Unit == "IP" && Type == typeof(UInt32))
                    return AddStringProp(tb, fb, "GetIP", "IP");

                if (UserName == "Type" && Unit == "VE")
                    return AddStringProp(tb, fb, "GetVEType", "");

                if (UserName == "Phase")
                    return AddStringProp(tb, fb, "GetPhase", "");

                if (Unit == "ts" && Type == typeof(uint))
                    return AddShortTimeProp(tb, fb);

                if (Group == "Status")
                {
                    if (UserName == "Flags")
                        return AddStringProp(tb, fb, "GetFlags", "");

                    if (UserName == "Flow")
                        return AddStringProp(tb, fb, "GetFlow", "");
                }

                // General case: a read/write property of retType, so GetLenAndSet must already
                // have set retType for this Type.
                string propName = PropName + "_C";
                PropertyBuilder pb = tb.DefineProperty(propName, PropertyAttributes.HasDefault, retType, null);

                MethodBuilder gb = tb.DefineMethod("get_" + propName, getSetAttr, retType, Type.EmptyTypes);
                this.GetMethod = gb;
                ILGenerator il = gb.GetILGenerator();
                il.Emit(OpCodes.Ldarg_0);

                // DateTime values are converted to local time on read and to universal time on
                // write. The field therefore holds what ToUniversalTime produced. Both calls need
                // the value's address, so Ldflda and Ldarga_S are used.
                if (Type == typeof(DateTime))
                {
                    MethodInfo meth = typeof(DateTime).GetMethod("ToLocalTime", System.Type.EmptyTypes);
                    il.Emit(OpCodes.Ldflda, fb);
                    il.Emit(OpCodes.Call, meth);
                }
                else
                {
                    il.Emit(OpCodes.Ldfld, fb);
                    // The raw field is widened to float or double and multiplied by mul. For
                    // example, a UInt16 holding 235 with mul 0.1 reads as 23.5. The double
                    // constant is parsed from mul's text so that 0.1f becomes 0.1 rather than its
                    // wider binary value.
                    if (mul != 1.0f)
                    {
                        if (retType == typeof(double))
                        { il.Emit(OpCodes.Conv_R8); il.Emit(OpCodes.Ldc_R8, double.Parse(mul.ToString())); }
                        else
                        { il.Emit(OpCodes.Conv_R4); il.Emit(OpCodes.Ldc_R4, mul); }
                        il.Emit(OpCodes.Mul);
                    }
                    else
                    {
                        // With mul 1, the value is only widened when retType is floating. When
                        // retType equals the field's integer type, for example uint with mul 1,
                        // the raw value is returned as is.
                        if (retType == typeof(float))
                        {
                            if (Type != typeof(float))
                                il.Emit(OpCodes.Conv_R4);
                        }
                        else if (retType == typeof(double))
                        {
                            if (Type != typeof(double))
                                il.Emit(OpCodes.Conv_R8);
                        }
                    }
                }

                il.Emit(OpCodes.Ret);
                pb.SetGetMethod(gb);

                // The setter reverses the getter: it divides by mul, then narrows to the field
                // type. For example, 23.5 / 0.1 gives 235, which is stored with Conv_U2. The
                // integer conversions truncate, so 23.46 is stored as 234.
                MethodBuilder sb = tb.DefineMethod("set_" + PropName + "_C", getSetAttr, null, new Type[] { retType });

                ILGenerator setil = sb.GetILGenerator();
                setil.Emit(OpCodes.Ldarg_0);

                if (Type == typeof(DateTime))
                {
                    MethodInfo meth = typeof(DateTime).GetMethod("ToUniversalTime", System.Type.EmptyTypes);
                    setil.Emit(OpCodes.Ldarga_S, (byte)1);
                    setil.Emit(OpCodes.Call, meth);
                }
                else
                {
                    setil.Emit(OpCodes.Ldarg_1);

                    if (mul != 1.0f)
                    {
                        if (retType == typeof(double))
                        { 
                            setil.Emit(OpCodes.Ldc_R8, double.Parse(mul.ToString()));
                            setil.Emit(OpCodes.Div);
                            setil.Emit(OpCodes.Conv_R8);
                        }
                        else
                        {
                            setil.Emit(OpCodes.Ldc_R4, mul);
                            setil.Emit(OpCodes.Div);
                            setil.Emit(OpCodes.Conv_R4);
                        }
                    }

                    // Narrowing is emitted only when the property type differs from the field
                    // type. For example, an Int32 field exposed as float gets Conv_I4. Types that
                    // match no branch get no conversion.
                    if (retType != Type)
                    {
                        if (Type == typeof(Byte))
                            setil.Emit(OpCodes.Conv_U1);
                        else if (Type == typeof(UInt16))
                            setil.Emit(OpCodes.Conv_U2);
                        else if (Type == typeof(UInt32))
                            setil.Emit(OpCodes.Conv_U4);
                        else if (Type == typeof(UInt64))
                            setil.Emit(OpCodes.Conv_U8);
                        else if (Type == typeof(SByte))
                            setil.Emit(OpCodes.Conv_I1);
                        else if (Type == typeof(Int16))
                            setil.Emit(OpCodes.Conv_I2);
                        else if (Type == typeof(Int32))
                            setil.Emit(OpCodes.Conv_I4);
                        else if (Type == typeof(Int64))
                            setil.Emit(OpCodes.Conv_I8);
                        else if (Type == typeof(float))
                            setil.Emit(OpCodes.Conv_R4);
                        else if (Type == typeof(double))
                            setil.Emit(OpCodes.Conv_R8);
                    }
                }
                
                setil.Emit(OpCodes.Stfld, fb);
                setil.Emit(OpCodes.Ret);

                pb.SetSetMethod(sb);

                // The scalar attribute carries the same descriptive fields as the other emitters,
                // including the possibly cleared BigEndian.
                CustomAttributeBuilder cab = new CustomAttributeBuilder(PropDesc.QAtrC, new object[] { UserName, Unit, Group, SubGroup, DataType, BigEndian });
                pb.SetCustomAttribute(cab);
            }
            return fb;
        }

        // =======================================  Get length of object and set appending type ========================================
        public override int GetLenAndSet()
        {
            // Returns the field's size in bytes and sets retType, lenBytes and the reader and
            // writer names. For example, UInt16 with BigEndian gives 2, "append_u16_BE" and
            // "read_u16_BE". Unsupported types throw.
            int len=0;
            string typeSuffix;
            // When false, the field is written as a byte block, so no "_BE" suffix is added even
            // when BigEndian is set.
            bool valTyp = true; // value type if true else byte array type

            if (Type == typeof(Int64))
            {
                typeSuffix = "s64";
                len = 8;
                retType = typeof(double);
            }
            else if (Type == typeof(UInt64))
            {
                typeSuffix = "u64";
                len = 8;
                // Unsigned types keep their own type when mul is 1 and otherwise switch to a
                // floating type so the getter can return scaled values.
                retType = mul == 1 ? typeof(UInt64) : typeof(double);
            }
            else if (Type == typeof(Int32))
            {
                typeSuffix = "s32";
                len = 4;
                retType = typeof(float);
            }
            else if (Type == typeof(UInt32))
            {
                typeSuffix = "u32";
                len = 4;
                // UInt32 gives three outcomes: uint when mul is 1, double for Timestamp data, and
                // float otherwise.
                retType = mul == 1 ? typeof(UInt32) : DataType == DataTypeEnum.Timestamp ? typeof(double) : typeof(float);
            }
            else if (Type == typeof(Int16))
            {
                typeSuffix = "s16";
                len = 2;
                retType = typeof(float);
            }
            else if (Type == typeof(UInt16))
            {
                typeSuffix = "u16";
                len = 2;
                retType = mul == 1 ? typeof(ushort) : typeof(float);
            }
            else if (Type == typeof(SByte))
            {
                typeSuffix = "s8";
                len = 1;
                retType = typeof(float);
                // Single-byte values, strings and bools clear BigEndian on the description itself,
                // which also changes what Equals and the emitted attributes see afterwards.
                BigEndian = false;
            }
            else if (Type == typeof(Byte))
            {
                typeSuffix = "u8";
                len = 1;
                retType = mul == 1 ? typeof(byte) : typeof(float);
                BigEndian = false;
            }
            else if (Type == typeof(float))
            {
                typeSuffix = "float";
                len = 4;
                retType = typeof(float);
            }
            else if (Type == typeof(double))
            {
                typeSuffix = "double";
                len = 8;
                retType = typeof(double);
            }
            else if (Type == typeof(DateTime))
            {
                typeSuffix = "DateTime";
                len = 8;
                retType = typeof(DateTime);
            }
            else if (Type == typeof(string))
            {
                typeSuffix = "String";
                len = this.len;
                retType = typeof(string);
                BigEndian = false;
            }
            else if (Type == typeof(bool))
            {
                typeSuffix = "bool";
                len = 1;
                retType = typeof(bool);
                BigEndian = false;
            }
            else if (Type == typeof(float[]))
            {
                // The size is elements times element width. For example, len 10 floats give 40
                // bytes.
                typeSuffix = "Bytes";
                len = 4 * this.len;
                retType = typeof(float);
                valTyp = false;
            }
            else if (Type == typeof(double[]))
            {
                typeSuffix = "Bytes";
                len = 8 * this.len;
                retType = typeof(double);
                valTyp = false;
            }
            else if (Type == typeof(uint[]))
            {
                typeSuffix = "Bytes";
                len = 4 * this.len;
                retType = typeof(float);
                valTyp = false;
            }
            else if (Type == typeof(ushort[]))
            {
                typeSuffix = "Bytes";
                len = 2 * this.len;
                retType = typeof(float);
                valTyp = false;
            }
            else if (Type == typeof(byte[]))
            {
                // Byte and sbyte arrays leave valTyp true but clear BigEndian, so they also end up
                // with plain "append_Bytes" and "read_Bytes".
                typeSuffix = "Bytes";
                len = this.len;
                retType = typeof(float);
                BigEndian = false;
            }
            else if (Type == typeof(int[]))
            {
                typeSuffix = "Bytes";
                len = 4 * this.len;
                retType = typeof(float);
                valTyp = false;
            }
            else if (Type == typeof(short[]))
            {
                typeSuffix = "Bytes";
                len = 2 * this.len;
                retType = typeof(float);
                valTyp = false;
            }
            else if (Type == typeof(sbyte[]))
            {
                typeSuffix = "Bytes";
                len = this.len;
                retType = typeof(float);
                BigEndian = false;
            }
            else
                throw new Exception(String.Format("Type '{0}' is not supported!", Type.Name));

            // lenBytes keeps the computed size, which for strings and arrays comes from the len
            // field.
            lenBytes = len;
            if (BigEndian && valTyp)
                typeSuffix += "_BE";

            // These are method names only. They are resolved by name when code is generated, so
            // the suffix spelling must match the byte-buffer methods.
            appendStr = "append_" + typeSuffix;
            readStr = "read_" + typeSuffix;

            return len;
        }

        /// <summary>
        /// Returns total bytes, element size and value type without touching any state, and without
        /// regard to mul. For example, a short array with len 5 gives (10, 2, float). Strings
        /// report len for both sizes.
        /// </summary>
        public override (int DBused, int DataOffset, Type type) GetLenFromType()
        {
            if (Type == typeof(long)) // signed 64 integer
                return (8, 8, typeof(double));
            else if (Type == typeof(ulong)) // unsigned 64 integer
                return (8, 8, typeof(double));
            else if (Type == typeof(int)) // signed 32 integer
                return (4, 4, typeof(float));
            else if (Type == typeof(uint)) // unsigned 32 integer
                return (4, 4, typeof(float));
            else if (Type == typeof(short)) // signed 16 integer
                return (2, 2, typeof(float));
            else if (Type == typeof(ushort)) // unsigned 16 integer
                return (2, 2, typeof(float));
            else if (Type == typeof(sbyte)) // signed 8 integer
                return (1, 1, typeof(float));
            else if (Type == typeof(byte)) // unsigned 8 integer
                return (1, 1, typeof(float));
            else if (Type == typeof(float))
                return (4, 4, typeof(float));
            else if (Type == typeof(double))
                return (8, 8, typeof(double));
            else if (Type == typeof(DateTime))
                return (8, 8, typeof(DateTime));
            else if (Type == typeof(string))
                return (len, len, typeof(string));
            else if (Type == typeof(float[]))
                return (4 * len, 4, typeof(float));
            else if (Type == typeof(double[]))
                return (8 * len, 8, typeof(double));
            else if (Type == typeof(uint[]))
                return (4 * len, 4, typeof(float));
            else if (Type == typeof(ushort[]))
                return (2 * len, 2, typeof(float));
            else if (Type == typeof(byte[]))
                return (len, 1, typeof(float));
            else if (Type == typeof(int[]))
                return (4 * len, 4, typeof(float));
            else if (Type == typeof(short[]))
                return (2 * len, 2, typeof(float));
            else if (Type == typeof(sbyte[]))
                return (len, 1, typeof(float));
            else if (Type == typeof(bool))
                return (1, 1, typeof(bool));
            
            // Reached only when no branch above matched.
            throw new Exception("Type '"+ Type.Name +"' is not supported!");
        }
        // =======================================  Getting MSIL code parameters  ========================================
        public override GetVal GetMSILVal(UniTypeDescription typeDesc, int index)
        {
            // Needs CreateProperty to have set fb and GetLenAndSet to have set retType. A
            // non-negative index selects one element only for float arrays held as byte buffers.
            if (index >= 0)
            {
                // An index only matters for float arrays stored as byte buffers; the offset uses
                // 4-byte elements. Example: index 3 reads at byte 12.
                if (this.fb.FieldType == typeof(byte[]) && this.Type == typeof(float[]) && this.retType == typeof(float))
                {
                    return new FieldArrayToFloat(this.fb, index * 4, this.BigEndian ? "read_float_BE" : "read_float");
                }
            }
            // Otherwise the emitted getter is preferred, so scaling and conversion apply. Without
            // a getter the raw field is used, and before CreateProperty this returns null.
            if (this.GetMethod != null)
                return new MethodVal(this.GetMethod);
            else if (this.fb != null)
                return new FieldVal(this.fb);

            return null;
        }
        //-----------------------------------------------
        public bool Equals(UniPropDesc uobj)
        {
            // Compares the descriptive and serialized settings, with ArrayIndexes compared by
            // content. Runtime-only state such as fb, Tag, lenBytes and the method names is
            // ignored.
            if (uobj == null) return false;
            return  PropName == uobj.PropName && Type == uobj.Type && UserName == uobj.UserName && 
                    Unit == uobj.Unit && BigEndian == uobj.BigEndian && Group == uobj.Group && SubGroup == uobj.SubGroup &&
                    DataType == uobj.DataType && len == uobj.len && EqualA(ArrayIndexes, uobj.ArrayIndexes) &&
                    info == uobj.info && info2 == uobj.info2 && mul == uobj.mul;
        }
        public override bool Equals(PropDesc obj)
        {
            // Any other PropDesc subtype turns into null through the as-cast and therefore
            // compares unequal.
            return Equals(obj as UniPropDesc);
        }
        //-----------------------------------------------
        public bool EqualA(int[] a, int[] b)
        {
            // A null array equals only another null array.
            if (a == null)
                return b == null;
            else if (b == null)
                return false;
            int len = a.Length;
            if (len != b.Length)
                return false;
            // Order matters, so {1,2} and {2,1} are unequal.
            for (int i = 0; i < len; i++)
                if (a[i] != b[i])
                    return false;
            return true;
        }
        //----------------------------------------------
        public UniPropDesc Clone()
        {
            // The copy is shallow: ArrayIndexes, Tag and the field builder are shared with the
            // original, so changing an array's contents affects both.
            return MemberwiseClone() as UniPropDesc;
        }
    }
}
