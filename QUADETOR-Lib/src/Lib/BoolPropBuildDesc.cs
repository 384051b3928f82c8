/*
 * Describes boolean flags that a dynamically built type stores as single bits in uint fields, and
 * emits the IL for their accessors. CreateProperties defines one public uint field "BinaryValsN"
 * for every 32 descriptions and hands each description its field and bit position. SetProp then
 * defines a property "<PropName>_C" that reads and writes that bit and carries the
 * PropBuildDesc.QAtrC attribute plus NonPersistent. GetLen checks names against a list shared with
 * the caller and returns the bytes those fields occupy.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using QUADETOR.Structures;
using DevExpress.Xpo;


namespace QUADETOR.Lib
{
    public class BoolPropBuildDesc
    {
        /// <summary>
        /// Attached to each generated flag property alongside the descriptive attribute.
        /// </summary>
        public static readonly ConstructorInfo NonPersistentQAC = typeof(NonPersistentAttribute).GetConstructor(Type.EmptyTypes);
        public string PropName;
        public string UserName;
        public string Unit;
        public string Group;
        public string SubGroup;
        public UInt32 Adress;
        public UInt32 Fnc;

        /// <summary>
        /// PropName is same as FieldName
        /// </summary>
        /// <param name="PropName"> FieldName </param>
        /// <param name="UserName"></param>
        /// <param name="Group"></param>
        /// <param name="SubGroup"></param>
        public BoolPropBuildDesc(String PropName, String UserName, String Group, String SubGroup)
            :this(PropName, UserName, "IO", Group, SubGroup)
        { }
        /// <summary>
        /// PropName is same as FieldName
        /// </summary>
        /// <param name="PropName"> FieldName </param>
        /// <param name="UserName"></param>
        /// <param name="Group"></param>
        /// <param name="SubGroup"></param>
        public BoolPropBuildDesc(String PropName, String UserName, String Unit, String Group, String SubGroup)
        {
            this.PropName = PropName;
            this.Unit = Unit;
            this.UserName = UserName;
            this.Group = Group;
            this.SubGroup = SubGroup;
        }
        public BoolPropBuildDesc() { }
        /// <param name="field"></param>
        /// <param name="tb"> Type Builder </param>
        /// <param name="pos"> position of property in field</param>
        private void SetProp(FieldBuilder field, TypeBuilder tb, int pos)
        {
            // pos is the bit index 0..31 within field; the generated property and its accessors
            // take the "_C" suffix.
            PropertyBuilder pb = tb.DefineProperty(PropName + "_C", PropertyAttributes.HasDefault, typeof(Boolean), null);
            MethodBuilder mb = tb.DefineMethod("get_" + PropName + "_C", PropBuildDesc.getSetAttr, typeof(bool), Type.EmptyTypes);

            ILGenerator il = mb.GetILGenerator();
            // Getter computes (field >> pos) & 1 with an unsigned shift, so bit 31 does not
            // sign-extend; e.g. field 0b1000 with pos 3 → 1 → true.
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, field);
            il.Emit(OpCodes.Ldc_I4, pos);
            il.Emit(OpCodes.Shr_Un);
            il.Emit(OpCodes.Ldc_I4_1);
            il.Emit(OpCodes.And);
            il.Emit(OpCodes.Ret);

            pb.SetGetMethod(mb);

            mb = tb.DefineMethod("set_" + PropName + "_C", PropBuildDesc.getSetAttr, null, new Type[] { typeof(bool) });
            il = mb.GetILGenerator();
            Label IFL = il.DefineLabel();

            // this is pushed before the branch so it stays beneath the value that Stfld stores in
            // either path; Brfalse_S consumes the bool argument.
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Brfalse_S, IFL);
            {
                // True: field | (1 << pos) sets only this bit; for pos 31 the mask is
                // int.MinValue, which still selects bit 31.
                il.Emit(OpCodes.Ldc_I4, 1 << pos);
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldfld, field);
                il.Emit(OpCodes.Or);
                il.Emit(OpCodes.Stfld, field);
                il.Emit(OpCodes.Ret);
            }
            il.MarkLabel(IFL);
            {
                // False: field & ~(1 << pos) clears only this bit and keeps the others.
                il.Emit(OpCodes.Ldc_I4, ~(1 << pos));
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldfld, field);
                il.Emit(OpCodes.And);
                il.Emit(OpCodes.Stfld, field);
                il.Emit(OpCodes.Ret);
            }

            pb.SetSetMethod(mb);

            // The argument order must match the constructor behind PropBuildDesc.QAtrC.
            CustomAttributeBuilder caBuilder = new CustomAttributeBuilder(PropBuildDesc.QAtrC, new object[] { UserName, Unit, Group, SubGroup, DataTypeEnum.Value });
            pb.SetCustomAttribute(caBuilder);
            pb.SetCustomAttribute(new CustomAttributeBuilder(NonPersistentQAC, new object[] { }));
        }

        public static List<FieldBuilder> CreateProperties(TypeBuilder tb, List<BoolPropBuildDesc> BoolProps)
        {
            // Returns null, not an empty list, when there is nothing to build.
            if (tb == null||BoolProps == null || BoolProps.Count == 0)
                return null;
            List<FieldBuilder> ResL = new List<FieldBuilder>();
            Int32 cnt = BoolProps.Count;
            // Rounds up to whole uints: 33 flags → 2 fields, filling bits 0..31 of BinaryVals1 and
            // bit 0 of BinaryVals2, in list order.
            Int32 fieldLen = (cnt + 31) / 32; /// number of needet uintes

            FieldBuilder fieldB;
            Int32 l = 0;
            for (Int32 i = 0; i < fieldLen; i++)
            {
                // Fields are numbered from 1 by the count already added, so names run BinaryVals1,
                // BinaryVals2, and so on.
                fieldB = tb.DefineField("BinaryVals" + (ResL.Count + 1).ToString(), typeof(uint), FieldAttributes.Public);

                for (Int32 j = 0; j < 32; j++)
                {
                    if (l >= cnt)
                        break;
                    BoolProps[l].SetProp(fieldB, tb, j);
                    l++;
                }
                ResL.Add(fieldB);
            }
            return ResL;
        }

        /// <summary>
        /// Reserves member names in propNames, throwing when one is already taken, and returns 4
        /// bytes per uint field: 33 flags → 8.
        /// </summary>
        public static Int32 GetLen(List<BoolPropBuildDesc> BoolProps, List<String> propNames)
        {
            if (BoolProps == null)
                return 0;
            Int32 fieldLen = (BoolProps.Count + 31) / 32; /// number of needet uintes

            Int32 cnt = BoolProps.Count;
            String name;

            /// 1 check reg Names
            for (Int32 i = 0; i < cnt; i++)
            {
                name = "BinaryVals" + (i+1).ToString();
                if (propNames.Contains(name))
                    throw new Exception(String.Format("Member '{0}' already exist! Type can't have more members with same Name!", name));
                propNames.Add(name);
            }

            BoolPropBuildDesc pb;

            for (Int32 i = 0; i < cnt; i++)
            {
                pb = BoolProps[i];
                // Null entries are removed from the caller's list in place; i and cnt step back so
                // the shifted element is checked next.
                if (pb == null)
                {
                    BoolProps.RemoveAt(i); i--;
                    cnt--;
                    continue;
                }
                // An empty or null PropName throws, since no member could be named from it.
                if (String.IsNullOrEmpty(pb.PropName))
                    throw new Exception("Member name can't be NULL or empty!");
                if (propNames.Contains(pb.PropName+"_C"))
                    throw new Exception(String.Format("Member '{0}' already exist! Type can't have more members with same Name!", pb.PropName));
                propNames.Add(pb.PropName);
            }
            return fieldLen * 4;
        }
        /// <summary>
        /// Overload taking the concrete type, not an override of object.Equals; compares all seven
        /// fields, including Adress and Fnc.
        /// </summary>
        public Boolean Equals(BoolPropBuildDesc obj)
        {
            if (obj == null)
                return false;
            return
                PropName == obj.PropName &&
                UserName == obj.UserName &&
                Unit == obj.Unit &&
                Group == obj.Group &&
                SubGroup == obj.SubGroup &&
                Adress == obj.Adress &&
                Fnc == obj.Fnc;
        }
    }
}
