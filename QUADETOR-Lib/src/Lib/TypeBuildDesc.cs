/*
 * Emits, at run time, a class derived from BaseArchType whose public fields follow a list of
 * property descriptions, together with generated methods that pack an instance into a ByteArray
 * and unpack it again. Get looks for an equal description in a static cache (one list for
 * persistent types and one for non-persistent types) and resolves the emitted type by its
 * index-based name; otherwise Create emits the type into the shared dynamic module MB and records
 * the description. Create validates names and sums byte lengths through PropBuildDesc.GetLenAndSet
 * before emitting, because that call sets the read and write method names and return types that
 * CreateProperty and the IL depend on. Descriptions are XML-serializable through formatter, and
 * runtime-only members are marked XmlIgnore.
 */
using DevExpress.Xpo;
using QUADETOR.Structures;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml.Serialization;

namespace QUADETOR.Lib {
   public class TypeBuildDesc {

      protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(TypeBuildDesc));

      public const string typPrefix = "ENVISArch";
      /// <summary>
      /// The position of a description in these lists matches the number in its emitted type name,
      /// so entries may be replaced but never reordered or removed.
      /// </summary>
      public static List<TypeBuildDesc> CreatedList = new List<TypeBuildDesc>();
      public static List<TypeBuildDesc> CreatedListNP = new List<TypeBuildDesc>();

      [XmlIgnore]
      public Type t;
      [XmlIgnore]
      public object obj;
      public string ConnectionInfo;

      [XmlIgnore]
      public object Temp;
      /// <summary>
      /// Must be set before Create runs, because Create looks up the "key" field (with its "Time"
      /// and "measName" members), the "readErrorCount" field and a Session constructor on this type
      /// by name.
      /// </summary>
      public static Type BaseArchType;


      public string Name;
      public List<PropBuildDesc> Props;
      public List<BoolPropBuildDesc> BoolProps;

      public TypeBuildDesc() {
      }
      public TypeBuildDesc(string Name) {
         if (string.IsNullOrEmpty(Name))
            throw new Exception("Name can't be NULL or empty!");
         this.Name = Name;
      }

      /// <summary>
      /// Uses a linear search that matches by reference or by name plus data. A match overwrites
      /// the stored entry with this instance and returns the already emitted type, adding "_NP" to
      /// the name for non-persistent types.
      /// </summary>
      public Type Get(bool NP = false) {
         List<TypeBuildDesc> CreatedList2 = NP ? CreatedListNP : CreatedList;
         int cnt1 = CreatedList2.Count;
         for (int iType = 0; iType < cnt1; iType++) {
            TypeBuildDesc tbd = CreatedList2[iType];
            if (tbd == this || Equals(tbd)) {
               CreatedList2[iType] = this;
               if (!NP)
                  return MB.GetType(typPrefix + iType.ToString());
               return MB.GetType(typPrefix + iType.ToString() + "_NP");
            }
         }
         return Create(NP);
      }



      private Type Create(bool NP) {
         List<TypeBuildDesc> CreatedList2 = NP ? CreatedListNP : CreatedList;
         // Starts at 9 bytes for the header written first: the key time and the readErrorCount
         // byte.
         int len = 9;
         List<string> Names = new List<string>();
         if (Props != null) {
            int cnt = Props.Count;
            for (int iProp = 0; iProp < cnt; iProp++) {
               PropBuildDesc pbd = Props[iProp];
               // Null entries are removed from Props in place, and the index and count are stepped
               // back so that the next element is not skipped.
               if (pbd == null) {
                  Props.RemoveAt(iProp);
                  iProp--;
                  cnt--;
                  continue;
               }
               if (string.IsNullOrEmpty(pbd.PropName))
                  throw new Exception("Member name can't be NULL or empty!");
               // Each property reserves both its field name and the name of its "_C" property, so
               // props "A" and "A_C" clash in either order.
               if (Names.Contains(pbd.PropName) || Names.Contains(pbd.PropName + "_C"))
                  throw new Exception(string.Format("Member '{0}' already exist! Type can't have more members with same Name!", pbd.PropName));
               Names.Add(pbd.PropName);
               Names.Add(pbd.PropName + "_C");
               len += pbd.GetLenAndSet();
            }
         }
         // Bool props are counted after the value props, the same order in which their fields are
         // serialized below.
         len += BoolPropBuildDesc.GetLen(BoolProps, Names);

         // Uses the current count, which is the index this description gets when it is added after
         // CreateType succeeds.
         string typeName = typPrefix + CreatedList2.Count.ToString();
         if (NP)
            typeName += "_NP";
         TypeBuilder tb = MB.DefineType(typeName, TypeAttributes.Public, BaseArchType);
         ConstructorInfo persAtrC;
         if (NP) {
            persAtrC = typeof(NonPersistentAttribute).GetConstructor(Type.EmptyTypes);
            tb.SetCustomAttribute(new CustomAttributeBuilder(persAtrC, new object[] { }));
         } else {
            persAtrC = typeof(PersistentAttribute).GetConstructor(new Type[] { typeof(string) });
            // XPO persists the type under "ENVIS_" plus Name.
            tb.SetCustomAttribute(new CustomAttributeBuilder(persAtrC, new object[] { "ENVIS_" + Name }));
         }

         // FamANDAssem together with Family sets the FamORAssem bits, so the generated methods are
         // virtual and protected internal.
         MethodAttributes getSetAttr = MethodAttributes.FamANDAssem | MethodAttributes.Family |
            MethodAttributes.Virtual | MethodAttributes.HideBySig;

         FieldInfo keyFI = BaseArchType.GetField("key");
         FieldInfo timeFI = keyFI.FieldType.GetField("Time");
         FieldInfo readErrorCountFI = BaseArchType.GetField("readErrorCount");

         ILGenerator toByteArrayIL = tb.DefineMethod("toByteArray", getSetAttr, typeof(ByteArray), Type.EmptyTypes).GetILGenerator();
         LocalBuilder localNR = toByteArrayIL.DeclareLocal(typeof(ByteArray));
         // The buffer is created with capacity len through the ushort constructor.
         ConstructorInfo ByteArrayC = typeof(ByteArray).GetConstructor(new Type[] { typeof(ushort) });
         toByteArrayIL.Emit(OpCodes.Ldc_I4, len);
         toByteArrayIL.Emit(OpCodes.Newobj, ByteArrayC);
         toByteArrayIL.Emit(OpCodes.Stloc, localNR);
         toByteArrayIL.Emit(OpCodes.Ldloc, localNR);
         toByteArrayIL.Emit(OpCodes.Ldarg_0);
         toByteArrayIL.Emit(OpCodes.Ldfld, keyFI);
         toByteArrayIL.Emit(OpCodes.Ldfld, timeFI);
         MethodInfo methByteArray = typeof(ByteArray).GetMethod("append_DateTime_BE", new Type[] { typeof(DateTime) });
         toByteArrayIL.Emit(OpCodes.Call, methByteArray);

         toByteArrayIL.Emit(OpCodes.Ldloc, localNR);
         toByteArrayIL.Emit(OpCodes.Ldarg_0);
         toByteArrayIL.Emit(OpCodes.Ldfld, readErrorCountFI);
         methByteArray = typeof(ByteArray).GetMethod("append_u8", new Type[] { typeof(byte) });
         toByteArrayIL.Emit(OpCodes.Call, methByteArray);

         MethodBuilder fromByteArray = tb.DefineMethod("fromByteArray", getSetAttr, typeof(void),
            new Type[] { typeof(ByteArray) });
         ILGenerator fromByteArrayIL = fromByteArray.GetILGenerator();
         // fromByteArray resets the counter to 0 so reading always starts at the beginning of the
         // buffer, then reads the fields in the same order toByteArray writes them: time, error
         // count, props, then bool fields.
         fromByteArrayIL.Emit(OpCodes.Ldarg_1);
         fromByteArrayIL.Emit(OpCodes.Ldc_I4_0);
         FieldInfo counterFI = typeof(ByteArray).GetField("counter");
         fromByteArrayIL.Emit(OpCodes.Stfld, counterFI);
         fromByteArrayIL.Emit(OpCodes.Ldarg_0);
         fromByteArrayIL.Emit(OpCodes.Ldfld, keyFI);
         fromByteArrayIL.Emit(OpCodes.Ldflda, timeFI);
         fromByteArrayIL.Emit(OpCodes.Ldarg_1);
         methByteArray = typeof(ByteArray).GetMethod("read_DateTime_BE", Type.EmptyTypes);
         fromByteArrayIL.Emit(OpCodes.Call, methByteArray);
         fromByteArrayIL.Emit(OpCodes.Stobj, typeof(DateTime));
         fromByteArrayIL.Emit(OpCodes.Ldarg_0);
         fromByteArrayIL.Emit(OpCodes.Ldarg_1);
         methByteArray = typeof(ByteArray).GetMethod("read_u8", Type.EmptyTypes);
         fromByteArrayIL.Emit(OpCodes.Call, methByteArray);
         fromByteArrayIL.Emit(OpCodes.Stfld, readErrorCountFI);
         if (Props != null) {
            foreach (PropBuildDesc pdb in Props) {
               // The order of Props fixes the binary layout, because each field is written and
               // read in this loop order.
               FieldBuilder fp = pdb.CreateProperty(tb);

               toByteArrayIL.Emit(OpCodes.Ldloc, localNR);
               toByteArrayIL.Emit(OpCodes.Ldarg_0);
               toByteArrayIL.Emit(OpCodes.Ldfld, fp);
               // The method names come from GetLenAndSet; for example, a big-endian UInt16 uses
               // "append_u16_BE" and "read_u16_BE".
               methByteArray = typeof(ByteArray).GetMethod(pdb.appendStr, new Type[] { pdb.Type });
               toByteArrayIL.Emit(OpCodes.Call, methByteArray);

               fromByteArrayIL.Emit(OpCodes.Ldarg_0);
               fromByteArrayIL.Emit(OpCodes.Ldarg_1);
               methByteArray = typeof(ByteArray).GetMethod(pdb.readStr, Type.EmptyTypes);
               fromByteArrayIL.Emit(OpCodes.Call, methByteArray);
               fromByteArrayIL.Emit(OpCodes.Stfld, fp);

               // NullValue with negative infinity makes XPO treat that float value as a database
               // null.
               if (pdb.Type == typeof(float)) {
                  ConstructorInfo nullValueC = typeof(NullValueAttribute).GetConstructor(new Type[] { typeof(float) });
                  fp.SetCustomAttribute(new CustomAttributeBuilder(nullValueC, new object[] { float.NegativeInfinity }));
               }
            }
         }
         // Each generated bool field is written and read as a big-endian 32-bit unsigned value.
         List<FieldBuilder> lfb = BoolPropBuildDesc.CreateProperties(tb, BoolProps);
         if (lfb != null) {
            methByteArray = typeof(ByteArray).GetMethod("append_u32_BE", new Type[] { typeof(uint) });
            MethodInfo readMethUInt32 = typeof(ByteArray).GetMethod("read_u32_BE", Type.EmptyTypes);

            foreach (FieldBuilder fp in lfb) {
               toByteArrayIL.Emit(OpCodes.Ldloc, localNR);
               toByteArrayIL.Emit(OpCodes.Ldarg_0);
               toByteArrayIL.Emit(OpCodes.Ldfld, fp);
               toByteArrayIL.Emit(OpCodes.Call, methByteArray);

               fromByteArrayIL.Emit(OpCodes.Ldarg_0);
               fromByteArrayIL.Emit(OpCodes.Ldarg_1);
               fromByteArrayIL.Emit(OpCodes.Call, readMethUInt32);
               fromByteArrayIL.Emit(OpCodes.Stfld, fp);
            }
         }
         // Both methods are closed only after all fields have been emitted; toByteArray returns
         // the buffer it filled.
         fromByteArrayIL.Emit(OpCodes.Ret);

         toByteArrayIL.Emit(OpCodes.Ldloc, localNR);
         toByteArrayIL.Emit(OpCodes.Ret);

         // The Session constructor only forwards to the base constructor.
         Type[] ctorParams = new Type[] { typeof(Session) };
         ILGenerator constructorIL = tb.DefineConstructor(
            MethodAttributes.Public, CallingConventions.Standard, ctorParams).GetILGenerator();
         ConstructorInfo baseCtor = BaseArchType.GetConstructor(ctorParams);
         constructorIL.Emit(OpCodes.Ldarg_0);
         constructorIL.Emit(OpCodes.Ldarg_1);
         constructorIL.Emit(OpCodes.Call, baseCtor);
         constructorIL.Emit(OpCodes.Ret);

         
         // The second constructor calls the base with the Session, fills the fields through
         // fromByteArray, and then stores the measName argument into the key, because the buffer
         // carries no measName.
         FieldInfo measNameFI = keyFI.FieldType.GetField("measName");
         ctorParams = new Type[] { typeof(ByteArray), measNameFI.FieldType, typeof(Session) };
         ILGenerator constructorIL2 = tb.DefineConstructor(
            MethodAttributes.Public, CallingConventions.Standard, ctorParams).GetILGenerator(); constructorIL2.Emit(OpCodes.Ldarg_0);
         constructorIL2.Emit(OpCodes.Ldarg_3);
         constructorIL2.Emit(OpCodes.Call, baseCtor);
         constructorIL2.Emit(OpCodes.Ldarg_0);
         constructorIL2.Emit(OpCodes.Ldarg_1);
         constructorIL2.Emit(OpCodes.Call, fromByteArray);
         constructorIL2.Emit(OpCodes.Ldarg_0);
         constructorIL2.Emit(OpCodes.Ldfld, keyFI);
         constructorIL2.Emit(OpCodes.Ldflda, measNameFI);
         constructorIL2.Emit(OpCodes.Ldarg_2);
         constructorIL2.Emit(OpCodes.Stobj, measNameFI.FieldType);
         constructorIL2.Emit(OpCodes.Ret);

         // The description is cached only after CreateType returns a type, which keeps the list
         // index in step with the emitted name.
         Type ret = tb.CreateType();
         if (ret != null)
            CreatedList2.Add(this);

         return ret;
      }

      /// <summary>
      /// The dynamic assembly is run-only and created once on first use; every emitted type is
      /// placed in this one module, which lets Get find types by name.
      /// </summary>
      public static ModuleBuilder MB {
         get {
            if (_MB == null) {
               AssemblyName aName = new AssemblyName("DynamicAssembly");
               AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(aName, AssemblyBuilderAccess.Run);
               _MB = ab.DefineDynamicModule("Dynamic.dll");
            }
            return _MB;
         }
      }
      static ModuleBuilder _MB;

      /// <summary>
      /// This overload, not object.Equals, is the one Get calls, since the argument there is typed
      /// TypeBuildDesc.
      /// </summary>
      public bool Equals(TypeBuildDesc obj) {
         if (obj == null)
            return false;
         if (Name != obj.Name)
            return false;
         return DataEquals(obj);
      }
      /// <summary>
      /// Ignores Name. A null list counts as empty, and elements are compared by position, so the
      /// same props in a different order are not equal.
      /// </summary>
      public bool DataEquals(TypeBuildDesc obj) {
         if (obj == null)
            return false;
         if (ConnectionInfo != obj.ConnectionInfo)
            return false;
         int cnt1 = Props == null ? 0 : Props.Count;
         int cnt2 = obj.Props == null ? 0 : obj.Props.Count;
         if (cnt1 != cnt2)
            return false;
         int cntB1 = BoolProps == null ? 0 : BoolProps.Count;
         cnt2 = obj.BoolProps == null ? 0 : obj.BoolProps.Count;
         if (cntB1 != cnt2)
            return false;

         for (int iProp = 0; iProp < cnt1; iProp++) {
            if (!obj.Props[iProp].Equals(Props[iProp]))
               return false;
         }
         for (int iProp = 0; iProp < cntB1; iProp++) {
            if (!obj.BoolProps[iProp].Equals(BoolProps[iProp]))
               return false;
         }
         return true;
      }
      #region static

      public static XmlSerializer formatter = GetFormater();
      /// <summary>
      /// If construction fails with DirectoryNotFoundException, it makes sure the temp directory
      /// exists and retries once; a second failure propagates.
      /// </summary>
      public static XmlSerializer GetFormater() {
         try {
            return new XmlSerializer(typeof(TypeBuildDesc));
         } catch (DirectoryNotFoundException e) {
            log.Error(e);
            string sDir = Path.GetTempPath();
            if (!Directory.Exists(sDir)) {
               Directory.CreateDirectory(sDir);
            }
            return new XmlSerializer(typeof(TypeBuildDesc));
         }
      }

      #endregion

      /// <summary>
      /// When the name without numbers is longer than 34 characters, the original Name is cut to
      /// 34; otherwise a Name longer than 40 is replaced by the shortened form. For example, a
      /// 45-character name that shortens to 30 becomes those 30 characters. Dots and double quotes
      /// are then replaced.
      /// </summary>
      public void CorrectName() {
         string s = ArchiveDefinition.RemoveNum(Name);
         if (s.Length > 34)
            Name = Name.Remove(34);
         else if (Name.Length > 40)
            Name = s;
         Name = this.Name.Replace('.', ',');
         Name = this.Name.Replace('"', '\'');
      }
   }

   public class PropBuildDesc {
      /// <summary>
      /// Getter attributes: protected internal (the two access flags combine), not virtual, and
      /// marked SpecialName as property accessors.
      /// </summary>
      public static readonly MethodAttributes getSetAttr =
           MethodAttributes.FamANDAssem | MethodAttributes.Family |
           MethodAttributes.HideBySig | MethodAttributes.SpecialName;
      /// <summary>
      /// Used by CreateProperty with UserName, Unit, Group, SubGroup and DataType, in that order.
      /// </summary>
      public static readonly ConstructorInfo QAtrC =
         typeof(QuantityDescriptAttribute).GetConstructor(
         new Type[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(DataTypeEnum) });

      [XmlIgnore]
      public Type Type;
      public string PropName;
      public string UserName;
      public string Unit;
      public string Group;
      public string SubGroup;
      /// <summary>
      /// A mul of exactly 1 means the generated getter does no scaling.
      /// </summary>
      public float mul = 1.0f;
      public bool BigEndian;
      public DataTypeEnum DataType;

      public uint Adress;
      public uint Fnc;
      public EConversionType convert;

      [XmlIgnore]
      public bool Readed;
      [XmlIgnore]
      public int RegCnt;

      /// <summary>
      /// Set by GetLenAndSet; CreateProperty needs it as the "_C" property type.
      /// </summary>
      [XmlIgnore]
      public Type retType;

      /// <summary>
      /// Filled by GetLenAndSet on each Create and excluded from XML, so they must be set again
      /// before any IL is emitted.
      /// </summary>
      [XmlIgnore]
      internal string appendStr;
      [XmlIgnore]
      internal string readStr;

      public enum EConversionType {
         u16_be, u32_be, float_be, u16_nbe, u32_nbe, float_nbe, u8, bit,
         double_be, double_nbe,
         u64_be, u64_nbe, u32_ts,u64_tms
      }
      public PropBuildDesc() {
      }
      public PropBuildDesc(Type Type, string PropName, string UserName, string Unit, string Group, string SubGroup, float mul) :
         this(Type, PropName, UserName, Unit, Group, SubGroup, mul, DataTypeEnum.Value) {
      }
      public PropBuildDesc(Type Type, string PropName, string UserName, string Unit, string Group, string SubGroup, float mul, DataTypeEnum DataType) {
         this.Type = Type;
         this.PropName = PropName;
         this.UserName = UserName;
         this.Unit = Unit;
         this.Group = Group;
         this.SubGroup = SubGroup;
         this.mul = mul;
         this.DataType = DataType;
      }

      /// <summary>
      /// Type itself is XmlIgnore, so it round-trips through its full name; the supported core
      /// types resolve by full name without an assembly name.
      /// </summary>
      public string TypeSer {
         get {
            if (Type != null)
               return Type.FullName;
            return null;
         }
         set {
            Type = Type.GetType(value);
         }
      }
      /// <summary>
      /// Defines the public raw field and a read-only "_C" property. If mul is not 1 and the type
      /// is not DateTime, the getter converts the value to float and multiplies: a raw 2345 with
      /// mul 0.1 returns 234.5.
      /// </summary>
      public FieldBuilder CreateProperty(TypeBuilder tb) {
         FieldBuilder field = tb.DefineField(PropName, Type, FieldAttributes.Public);
         PropertyBuilder property = tb.DefineProperty(PropName + "_C",
            PropertyAttributes.HasDefault, retType, null);
         MethodBuilder currGetPropMthdBldr = tb.DefineMethod("get_" + PropName + "_C",
            getSetAttr, retType, Type.EmptyTypes);
         ILGenerator currGetIL = currGetPropMthdBldr.GetILGenerator();
         currGetIL.Emit(OpCodes.Ldarg_0);
         currGetIL.Emit(OpCodes.Ldfld, field);
         if (mul != 1.0f && Type != typeof(DateTime)) {
            currGetIL.Emit(OpCodes.Conv_R4);
            currGetIL.Emit(OpCodes.Ldc_R4, mul);
            currGetIL.Emit(OpCodes.Mul);
         } else if (retType == typeof(float))
            currGetIL.Emit(OpCodes.Conv_R4);
         currGetIL.Emit(OpCodes.Ret);
         property.SetGetMethod(currGetPropMthdBldr);

         CustomAttributeBuilder cab =
            new CustomAttributeBuilder(QAtrC, new object[] { UserName, Unit, Group, SubGroup, DataType });
         property.SetCustomAttribute(cab);
         return field;
      }
      /// <summary>
      /// Returns the byte size and sets retType and the method names. Integer and single types
      /// return float, double returns Double, and DateTime returns DateTime; any other type throws.
      /// For example, a big-endian Int32 gives 4 and "append_s32_BE".
      /// </summary>
      public int GetLenAndSet() {
         int ret = 0;
         string s;
         if (Type == typeof(Int64)) {
            s = "s64";
            ret = 8;
            retType = typeof(float);
         } else if (Type == typeof(UInt64)) {
            s = "u64";
            ret = 8;
            retType = typeof(float);
         } else if (Type == typeof(Int32)) {
            s = "s32";
            ret = 4;
            retType = typeof(float);
         } else if (Type == typeof(UInt32)) {
            s = "u32";
            ret = 4;
            retType = typeof(float);
         } else if (Type == typeof(Int16)) {
            s = "s16";
            ret = 2;
            retType = typeof(float);
         } else if (Type == typeof(UInt16)) {
            s = "u16";
            ret = 2;
            retType = typeof(float);
         } else if (Type == typeof(SByte)) {
            s = "s8";
            ret = 1;
            retType = typeof(float);
            // Single-byte types have no byte order, so BigEndian is forced off and no "_BE" suffix
            // is added.
            BigEndian = false;
         } else if (Type == typeof(Byte)) {
            s = "u8";
            ret = 1;
            retType = typeof(float);
            BigEndian = false;
         } else if (Type == typeof(Single)) {
            s = "float";
            ret = 4;
            retType = typeof(float);
         } else if (Type == typeof(Double)) {
            s = "double";
            ret = 8;
            retType = typeof(Double);
         } else if (Type == typeof(DateTime)) {
            s = "DateTime";
            ret = 8;
            retType = typeof(DateTime);
         } else
            throw new Exception(string.Format("Type '{0}' is not supported!", Type.Name));
         if (BigEndian)
            s += "_BE";
         appendStr = "append_" + s;
         readStr = "read_" + s;
         return ret;
      }
      /// <summary>
      /// The current retType and the read state are not part of the comparison.
      /// </summary>
      public bool Equals(PropBuildDesc obj) {
         if (obj == null)
            return false;
         // Adress, Fnc and convert are compared too, so descriptions that differ only in those
         // count as different types in Get; mul is compared as an exact float.
         return PropName == obj.PropName && Type == obj.Type &&
            UserName == obj.UserName && Unit == obj.Unit && BigEndian == obj.BigEndian &&
            Group == obj.Group && SubGroup == obj.SubGroup &&
            DataType == obj.DataType && Adress == obj.Adress && Fnc == obj.Fnc && convert == obj.convert &&
            mul == obj.mul;
      }
   }
}
