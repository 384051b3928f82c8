/*
 * Builds small IL methods at run time with DynamicMethod, so fields can be read, written, copied,
 * OR-combined or scaled through delegates instead of through reflection calls. Each factory takes
 * a FieldInfo, a FieldQuant or a sample object, emits IL against the concrete field, and returns a
 * delegate whose first argument is the target instance typed as object. The scaling factories
 * share GetConv to pick the opcode that narrows a scaled double back to the field type. The packed
 * byte-array variants hand raw bytes to ByteArray read_ and append_ methods. The file also holds
 * plain struct and class tuples with public fields, and the class ones carry static comparers.
 */
using QUADETOR.Structures;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace QUADETOR.Types
{
    /// <summary>
    /// No factory here caches anything, so each call emits and compiles a new method; callers that
    /// need speed should build a delegate once and keep it.
    /// </summary>
    public class FieldAcces
    {
        /// <summary>
        /// Every delegate takes its target as object, so a caller needs no compile-time knowledge
        /// of the declaring type.
        /// </summary>
        public delegate T FieldGetDelegate<T>(object obj);
        public delegate void FieldSetDelegate<T>(object obj, T value);
        public delegate object FieldGetDelegate(object obj);
        public delegate void FieldSetDelegate(object obj, object value);
        /// <summary>
        /// From is the source instance and To the destination instance; the copy factories depend
        /// on this argument order.
        /// </summary>
        public delegate void FieldCopyDelegate(object From, object To);
        /// <summary>
        /// The second argument is a value that is combined with the field's value; the result is
        /// returned and the field itself is left unchanged.
        /// </summary>
        public delegate T FieldGetAndOrDelegate<T>(object obj, T val);
        public delegate void FieldMulDelegate(object obj);
        public static int cntr = 0;

        public static FieldGetDelegate<T> GetFieldGetDelegate<T>(FieldInfo fi)
        {
            // Attaching the method to the field's reflected type lets the IL reach non-public
            // fields of that type. T must be the field's own type, because the field is loaded and
            // returned with no boxing or conversion.
            DynamicMethod dm = new DynamicMethod("Get" + fi.Name, typeof(T), new Type[] { typeof(object) }, fi.ReflectedType);
            ILGenerator il = dm.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, fi);
            il.Emit(OpCodes.Ret);
            return (FieldGetDelegate<T>)dm.CreateDelegate(typeof(FieldGetDelegate<T>));
        }

        public static FieldSetDelegate<T> GetFieldSetDelegate<T>(FieldInfo fi)
        {
            // As with the getter, T must match the field type, since the argument is stored with a
            // bare stfld.
            DynamicMethod dm = new DynamicMethod("Set" + fi.Name, null, new Type[] { typeof(object), typeof(T) }, fi.ReflectedType);
            ILGenerator il = dm.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Stfld, fi);
            il.Emit(OpCodes.Ret);
            return (FieldSetDelegate<T>)dm.CreateDelegate(typeof(FieldSetDelegate<T>));
        }

        public static FieldGetDelegate GetFieldGetDelegate(FieldInfo fi)
        {
            DynamicMethod dm = new DynamicMethod("Get" + fi.Name, typeof(object), new Type[] { typeof(object) }, fi.ReflectedType);
            ILGenerator il = dm.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, fi);
            // A value-type field, for which IsClass is false, is boxed so that it fits the object
            // return type; for example, an int field holding 5 comes back as a boxed 5 that the
            // caller must cast.
            if (!fi.FieldType.IsClass)
            {
                il.Emit(OpCodes.Box, fi.FieldType);
            }
            il.Emit(OpCodes.Ret);
            return (FieldGetDelegate)dm.CreateDelegate(typeof(FieldGetDelegate));
        }

        public static FieldSetDelegate GetFieldSetDelegate(FieldInfo fi)
        {
            DynamicMethod dm = new DynamicMethod("Set" + fi.Name, null, new Type[] { typeof(object), typeof(object) }, fi.ReflectedType);
            ILGenerator il = dm.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            // Unbox_Any turns the object argument back into the field's value type, so a null or a
            // boxed value of another type throws when called; for example, passing a boxed long
            // for an int field raises InvalidCastException.
            if (!fi.FieldType.IsClass)
            {
                il.Emit(OpCodes.Unbox_Any, fi.FieldType);
            }
            il.Emit(OpCodes.Stfld, fi);
            il.Emit(OpCodes.Ret);
            return (FieldSetDelegate)dm.CreateDelegate(typeof(FieldSetDelegate));
        }

        public static FieldCopyDelegate GetFieldCopyDelegate(FieldInfo fi)
        {
            DynamicMethod dm = new DynamicMethod("Copy" + fi.Name, null, new Type[] { typeof(object), typeof(object) }, fi.ReflectedType);
            ILGenerator il = dm.GetILGenerator();
            // To (argument 1) is pushed first because stfld needs the target object beneath the
            // value; From (argument 0) supplies the value. The same field is used on both sides,
            // so both objects must be of a type that declares it.
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, fi);
            il.Emit(OpCodes.Stfld, fi);
            il.Emit(OpCodes.Ret);
            return (FieldCopyDelegate)dm.CreateDelegate(typeof(FieldCopyDelegate));
        }

        public static FieldCopyDelegate GetFieldCopyDelegate(FieldInfo fiFrom, FieldInfo fiTo)
        {
            // The method name joins both field names. fiTo must accept a value of fiFrom's type,
            // and the method is attached to fiFrom's reflected type.
            DynamicMethod dm = new DynamicMethod("Copy" + fiFrom.Name + fiTo.Name, null, new Type[] { typeof(object), typeof(object) }, fiFrom.ReflectedType);
            ILGenerator il = dm.GetILGenerator();
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, fiFrom);
            il.Emit(OpCodes.Stfld, fiTo);
            il.Emit(OpCodes.Ret);
            return (FieldCopyDelegate)dm.CreateDelegate(typeof(FieldCopyDelegate));
        }

        public static FieldCopyDelegate GetFieldCopyDelegateMulty(params FieldInfo[] fi)
        {
            // The first field decides the owner type, so an empty array throws
            // IndexOutOfRangeException before any IL is emitted.
            FieldInfo f0 = fi[0];
            DynamicMethod dm = new DynamicMethod("CopyMulty", null, new Type[] { typeof(object), typeof(object) }, f0.ReflectedType);
            ILGenerator il = dm.GetILGenerator();
            // Each field gets its own load/store pair in one method, so a single delegate call
            // copies them all in array order; three fields give three ldfld/stfld pairs.
            foreach (FieldInfo f in fi)
            {
                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldfld, f);
                il.Emit(OpCodes.Stfld, f);
            }
            il.Emit(OpCodes.Ret);
            return (FieldCopyDelegate)dm.CreateDelegate(typeof(FieldCopyDelegate));
        }


        public static FieldGetAndOrDelegate<T> GetFieldGetORDelegate<T>(FieldInfo fi)
        {
            // The Or opcode works only on integer stack types, so T must be an integral type that
            // matches the field. For example, with a field value of 0b0101 and val 0b0011, the
            // delegate returns 0b0111.
            DynamicMethod dm = new DynamicMethod("GetOR" + fi.Name, typeof(T), new Type[] { typeof(object), typeof(T) }, fi.ReflectedType);
            ILGenerator il = dm.GetILGenerator();
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, fi);
            il.Emit(OpCodes.Or);
            il.Emit(OpCodes.Ret);
            return (FieldGetAndOrDelegate<T>)dm.CreateDelegate(typeof(FieldGetAndOrDelegate<T>));
        }

        /// <summary>
        /// Only fields whose atribProp is a QuantityDescriptArrayAttribute are treated as packed
        /// byte arrays; anything else goes to the FieldInfo overload. For the packed case, retTyp
        /// picks the encoding. conv is the suffix of the ByteArray read_/append_ methods, ldlen is
        /// the element width in bytes used as the loop step, convret narrows the scaled double, and
        /// retType is append_'s value type. An unrecognised retTyp yields null.
        /// </summary>
        public static FieldMulDelegate GetFieldMulDelegate(FieldQuant f, double mul)
        {
            if (!(f.atribProp is QuantityDescriptArrayAttribute)) 
            	return GetFieldMulDelegate(f.field, mul);

            OpCode ldlen, convret;
            Type retType;
            string conv;


            if (((QuantityDescriptArrayAttribute)f.atribProp).retTyp == RetTyp.Float)
            {
                conv = "float";
                ldlen = OpCodes.Ldc_I4_4;
                convret = OpCodes.Conv_R4;
                retType = typeof(float);
            }
            else if (((QuantityDescriptArrayAttribute)f.atribProp).retTyp == RetTyp.Float_be)
            {
                conv = "float_BE";
                ldlen = OpCodes.Ldc_I4_4;
                convret = OpCodes.Conv_R4;
                retType = typeof(float);
            }
            else if (((QuantityDescriptArrayAttribute)f.atribProp).retTyp == RetTyp.Double)
            {
                conv = "double";
                ldlen = OpCodes.Ldc_I4_8;
                convret = OpCodes.Conv_R8;
                retType = typeof(double);
            }
            else if (((QuantityDescriptArrayAttribute)f.atribProp).retTyp == RetTyp.Double_be)
            {
                conv = "double_BE";
                ldlen = OpCodes.Ldc_I4_8;
                convret = OpCodes.Conv_R8;
                retType = typeof(double);
            }
            else if (((QuantityDescriptArrayAttribute)f.atribProp).retTyp == RetTyp.U32)
            {
                conv = "u32";
                ldlen = OpCodes.Ldc_I4_4;
                convret = OpCodes.Conv_U4;
                retType = typeof(uint);
            }
            else if (((QuantityDescriptArrayAttribute)f.atribProp).retTyp == RetTyp.U32_be)
            {
                conv = "u32_BE";
                ldlen = OpCodes.Ldc_I4_4;
                convret = OpCodes.Conv_U4;
                retType = typeof(uint);
            }
            else return null;

            FieldInfo fi = f.field;
            DynamicMethod dm = new DynamicMethod("Mul" + fi.Name, null, new Type[] { typeof(object) }, fi.ReflectedType);
            ILGenerator il = dm.GetILGenerator();

            // One ByteArray is built over the field's byte array on every delegate call; it is
            // then read and written at byte offsets.
            ConstructorInfo cBarr = typeof(ByteArray).GetConstructor(new Type[] { typeof(byte[]) });

            Label lFor = il.DefineLabel();
            Label lExit = il.DefineLabel();
            var barr = il.DeclareLocal(typeof(byte[]));
            var item = il.DeclareLocal(typeof(ByteArray));
            var len = il.DeclareLocal(typeof(int));
            var i = il.DeclareLocal(typeof(int));

            // A null array branches straight to the return, so nothing is scaled and the field
            // stays null.
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, fi);
            il.Emit(OpCodes.Stloc, barr);
            il.Emit(OpCodes.Ldloc, barr);
            il.Emit(OpCodes.Brfalse_S, lExit);
            il.Emit(OpCodes.Ldloc, barr);
            il.Emit(OpCodes.Ldlen);
            il.Emit(OpCodes.Conv_I4);
            il.Emit(OpCodes.Stloc, len);
            il.Emit(OpCodes.Ldloc, barr);
            il.Emit(OpCodes.Newobj, cBarr);
            il.Emit(OpCodes.Stloc, item);
            il.Emit(OpCodes.Ldc_I4_0);
            il.Emit(OpCodes.Stloc, i);
            // The loop exits once len <= i, where i is a byte offset that steps by the element
            // width; a 12-byte field of floats visits offsets 0, 4 and 8.
            il.MarkLabel(lFor);
            il.Emit(OpCodes.Ldloc, len);
            il.Emit(OpCodes.Ldloc, i);
            il.Emit(OpCodes.Ble_S, lExit);

            // The stack is prepared as item, i, item, i. The inner pair feeds read_, and the outer
            // pair waits for append_ at the same offset, so each scaled value goes back where it
            // was read.
            il.Emit(OpCodes.Ldloc, item);
            il.Emit(OpCodes.Ldloc, i);
            il.Emit(OpCodes.Ldloc, item);
            il.Emit(OpCodes.Ldloc, i);
            MethodInfo method = typeof(ByteArray).GetMethod("read_" + conv, new Type[] { typeof(int) });
            il.Emit(OpCodes.Callvirt, method);
            // Unsigned readings go through Conv_R_Un so that values above int.MaxValue stay
            // positive before they are multiplied by the double factor.
            if (retType == typeof(uint))
                il.Emit(OpCodes.Conv_R_Un);
            il.Emit(OpCodes.Ldc_R8, mul);
            il.Emit(OpCodes.Mul);
            // Doubles need no narrowing, while float and uint results are converted with convret
            // to match append_'s parameter; a float 2.0 with mul 1.5 becomes 3.0 and is written
            // back at its offset.
            if (retType != typeof(double))
                il.Emit(convret);
            method = typeof(ByteArray).GetMethod("append_" + conv, new Type[] { typeof(int), retType });
            il.Emit(OpCodes.Callvirt, method);

            il.Emit(OpCodes.Ldloc, i);
            il.Emit(ldlen);
            il.Emit(OpCodes.Add);
            il.Emit(OpCodes.Stloc, i);
            il.Emit(OpCodes.Br_S, lFor);
            il.MarkLabel(lExit);
            il.Emit(OpCodes.Ret);
            return (FieldMulDelegate)dm.CreateDelegate(typeof(FieldMulDelegate));
        }

        public static FieldMulDelegate GetFieldMulDelegate(FieldInfo fi, double mul)
        {
            // Plain numeric fields and one-dimensional numeric arrays are scaled in place. For any
            // other type, such as decimal, bool or char, GetConv returns Nop and no delegate is
            // built.
            Type ft = fi.FieldType;

            if (ft.IsArray)
            {
                var elType = ft.GetElementType();
                OpCode convop = GetConv(elType);
                if (convop == OpCodes.Nop) return null;

                DynamicMethod dm2 = new DynamicMethod("Mul" + fi.Name, null, new Type[] { typeof(object) }, fi.ReflectedType);
                ILGenerator il2 = dm2.GetILGenerator();
                Label lFor = il2.DefineLabel();
                Label lExit = il2.DefineLabel();
                var barr = il2.DeclareLocal(ft);
                var len = il2.DeclareLocal(typeof(int));
                var i = il2.DeclareLocal(typeof(int));

                il2.Emit(OpCodes.Ldarg_0);
                il2.Emit(OpCodes.Ldfld, fi);
                il2.Emit(OpCodes.Stloc, barr);
                il2.Emit(OpCodes.Ldloc, barr);
                il2.Emit(OpCodes.Brfalse_S, lExit);
                il2.Emit(OpCodes.Ldloc, barr);
                il2.Emit(OpCodes.Ldlen);
                il2.Emit(OpCodes.Conv_I4);
                il2.Emit(OpCodes.Stloc, len);
                il2.Emit(OpCodes.Ldc_I4_0);
                il2.Emit(OpCodes.Stloc, i);
                il2.MarkLabel(lFor);
                il2.Emit(OpCodes.Ldloc, len);
                il2.Emit(OpCodes.Ldloc, i);
                il2.Emit(OpCodes.Ble_S, lExit);

                il2.Emit(OpCodes.Ldloc, barr);
                il2.Emit(OpCodes.Ldloc, i);
                // Ldelema yields the element's address, and Dup keeps a copy of it so that Stobj
                // can write the scaled value into the same slot Ldobj read from.
                il2.Emit(OpCodes.Ldelema, elType);
                il2.Emit(OpCodes.Dup);
                il2.Emit(OpCodes.Ldobj, elType);
                // Signed and floating elements use Conv_R8 and unsigned ones use Conv_R_Un, so a
                // uint element of 4000000000 keeps its magnitude instead of being read as
                // negative.
                il2.Emit(elType == typeof(uint) || elType == typeof(ulong) ? OpCodes.Conv_R_Un : OpCodes.Conv_R8);

                il2.Emit(OpCodes.Ldc_R8, mul);
                il2.Emit(OpCodes.Mul);
                // The narrowing opcode truncates toward zero for integer types and is not
                // overflow-checked; an int element 7 with mul 1.5 gives 10.5, and 10 is stored.
                if (elType != typeof(double))
                    il2.Emit(convop);
                il2.Emit(OpCodes.Stobj, elType);

                // Here i counts elements rather than bytes, so it steps by one.
                il2.Emit(OpCodes.Ldloc, i);
                il2.Emit(OpCodes.Ldc_I4_1);
                il2.Emit(OpCodes.Add);
                il2.Emit(OpCodes.Stloc, i);
                il2.Emit(OpCodes.Br_S, lFor);
                il2.MarkLabel(lExit);
                il2.Emit(OpCodes.Ret);
                return (FieldMulDelegate)dm2.CreateDelegate(typeof(FieldMulDelegate));
            }
            else
            {
                OpCode convop = GetConv(ft);
                if (convop == OpCodes.Nop) return null;

                DynamicMethod dm = new DynamicMethod("Mul" + fi.Name, null, new Type[] { typeof(object) }, fi.ReflectedType);
                ILGenerator il = dm.GetILGenerator();
                il.Emit(OpCodes.Ldarg_0);
                // Dup keeps the instance under the loaded value so that Stfld writes the scaled
                // result back into the same object; the same unsigned and narrowing rules as the
                // array branch apply.
                il.Emit(OpCodes.Dup);
                il.Emit(OpCodes.Ldfld, fi);
                il.Emit(ft == typeof(uint) || ft == typeof(ulong) ? OpCodes.Conv_R_Un : OpCodes.Conv_R8);

                il.Emit(OpCodes.Ldc_R8, mul);
                il.Emit(OpCodes.Mul);
                if (ft != typeof(double))
                    il.Emit(convop);
                il.Emit(OpCodes.Stfld, fi);
                il.Emit(OpCodes.Ret);
                return (FieldMulDelegate)dm.CreateDelegate(typeof(FieldMulDelegate));
            }
        }

        public static FieldSetDelegate<T> GetFieldSetDelegateConvert<T>(FieldInfo fi, MethodInfo convertMethod)
        {
            // convertMethod is called with only the T argument on top of the stack and the
            // instance left beneath for stfld. It must therefore be a static method with one
            // parameter that returns a value the field can hold, for example parsing a string into
            // an int field.
            DynamicMethod dm = new DynamicMethod("SetMethod" + fi.Name, null, new Type[] { typeof(object), typeof(T) }, fi.ReflectedType);
            ILGenerator il = dm.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, convertMethod);
            il.Emit(OpCodes.Stfld, fi);
            il.Emit(OpCodes.Ret);
            return (FieldSetDelegate<T>)dm.CreateDelegate(typeof(FieldSetDelegate<T>));
        }

        /// <summary>
        /// Maps a field or element type to the conv opcode that narrows a double back to it.
        /// Conv_R8 is returned for double, but callers skip it. Nop marks an unsupported type,
        /// which the callers take as the signal to return null.
        /// </summary>
        private static OpCode GetConv(Type ft)
        {
            if (ft == typeof(float)) return OpCodes.Conv_R4;
            if (ft == typeof(double)) return OpCodes.Conv_R8;
            if (ft == typeof(long)) return OpCodes.Conv_I8;
            if (ft == typeof(int)) return OpCodes.Conv_I4;
            if (ft == typeof(short)) return OpCodes.Conv_I2;
            if (ft == typeof(sbyte)) return OpCodes.Conv_I1;
            if (ft == typeof(ulong)) return OpCodes.Conv_U8;
            if (ft == typeof(uint)) return OpCodes.Conv_U4;
            if (ft == typeof(ushort)) return OpCodes.Conv_U2;
            if (ft == typeof(byte)) return OpCodes.Conv_U1;
            return OpCodes.Nop;
        }

        public static FieldGetDelegate<T> GetSubFieldGetDelegate<T>(object obj, string fieldName, int fieldId, int[] srcs)
        {

            // The sample obj is used only at build time, to discover the runtime types along the
            // path. The delegate has those fields built in, so later targets must have the same
            // Sources shape; the method is attached to obj's type.
            DynamicMethod dm = new DynamicMethod("Get" + fieldName, typeof(T), new Type[] { typeof(object) }, obj.GetType());
            ILGenerator il = dm.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            FieldInfo fi;
            object o = obj;
            // Each index in srcs goes down one level: the Sources field is read as a
            // QuadetorStructure array and element k is taken, both now through reflection and in
            // the emitted IL. srcs {1, 0} reaches obj.Sources[1].Sources[0], and an empty srcs
            // reads fieldName on obj itself.
            foreach (int k in srcs)
            {
                fi = o.GetType().GetField("Sources");
                o = (fi.GetValue(o) as QuadetorStructure[])[k];
                il.Emit(OpCodes.Ldfld, fi);
                il.Emit(OpCodes.Ldc_I4, k);
                il.Emit(OpCodes.Ldelem_Ref);
            }

            fi = o.GetType().GetField(fieldName);

            il.Emit(OpCodes.Ldfld, fi);
            // A non-negative fieldId treats the field as a byte array and reads through
            // ByteArray.read_float_BE at byte offset fieldId*4, so fieldId 3 reads at offset 12. A
            // negative fieldId returns the field as it is, and T must then be the field's type.
            if (fieldId >= 0)
            {
                il.Emit(OpCodes.Ldc_I4, fieldId*4);
                MethodInfo method = typeof(ByteArray).GetMethod("read_float_BE", new Type[]{typeof(byte[]), typeof(int)});
                il.Emit(OpCodes.Callvirt, method);
            }

            il.Emit(OpCodes.Ret);
            return (FieldGetDelegate<T>)dm.CreateDelegate(typeof(FieldGetDelegate<T>));
        }

        public static FieldSetDelegate<T> GetSubFieldSetDelegate<T>(object obj, string fieldName, int fieldId, int[] srcs)
        {

            DynamicMethod dm = new DynamicMethod("Set" + fieldName, null, new Type[] { typeof(object), typeof(T) }, obj.GetType());
            ILGenerator il = dm.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            FieldInfo fi;
            object o = obj;
            foreach (int k in srcs)
            {
                fi = o.GetType().GetField("Sources");
                o = (fi.GetValue(o) as QuadetorStructure[])[k];
                il.Emit(OpCodes.Ldfld, fi);
                il.Emit(OpCodes.Ldc_I4, k);
                il.Emit(OpCodes.Ldelem_Ref);
            }

            fi = o.GetType().GetField(fieldName);
            // With fieldId >= 0, the field's array, the offset fieldId*4 and the new value are
            // passed to append_float_BE, so T must be float. Otherwise the value is stored
            // straight into the field.
            if (fieldId >= 0)
            {
                il.Emit(OpCodes.Ldfld, fi);
                il.Emit(OpCodes.Ldc_I4, fieldId*4);
                il.Emit(OpCodes.Ldarg_1);
                MethodInfo method = typeof(ByteArray).GetMethod("append_float_BE", new Type[]{typeof(byte[]) , typeof(int) , typeof(float)});
                il.Emit(OpCodes.Callvirt, method);
            }
            else
            {
                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Stfld, fi);
            }

            il.Emit(OpCodes.Ret);
            return (FieldSetDelegate<T>)dm.CreateDelegate(typeof(FieldSetDelegate<T>));
        }

        public static FieldCopyDelegate GetPropsToFieldsCopyDelegate(Type from, Type to, List<string> props)
        {
            // The method is attached to the target type. Each listed property except TimeLocal is
            // read through its getter on From and stored into the field of To with the same name,
            // and names missing on From are skipped. A trailing "_C" is dropped for the field
            // name, so property Speed_C fills field Speed.
            DynamicMethod dm = new DynamicMethod("CopyPropsToFields", null, new Type[] { typeof(object), typeof(object) }, to);
            ILGenerator il = dm.GetILGenerator();
            foreach (string prop in props)
                if (prop != "TimeLocal")
                {
                    PropertyInfo pi = from.GetProperty(prop);
                    if (pi == null) 
                        continue;

                    MethodInfo m = pi.GetGetMethod();
                    var name = prop.EndsWith("_C") 
                                ? prop.Remove(prop.Length - 2) 
                                : prop;
                    var tofield = to.GetField(name);
                    il.Emit(OpCodes.Ldarg_1);
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Callvirt, m);
                    il.Emit(OpCodes.Stfld, tofield);
                }

            // After the listed properties, the public fields Time and Period are always copied
            // field to field, whatever props holds, so both types must declare them.
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Ldarg_0);

            var tostrField = from.GetField("Time");
            il.Emit(OpCodes.Ldfld, tostrField);
            tostrField = to.GetField("Time");
            il.Emit(OpCodes.Stfld, tostrField);

            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Ldarg_0);

            tostrField = from.GetField("Period");
            il.Emit(OpCodes.Ldfld, tostrField);
            tostrField = to.GetField("Period");
            il.Emit(OpCodes.Stfld, tostrField);

            il.Emit(OpCodes.Ret);
            return (FieldCopyDelegate)dm.CreateDelegate(typeof(FieldCopyDelegate));
        }
    }

    //кортеж со стандартным сравнением
    public struct TupleS<T1, T2>
    {
        public T1 Item1;
        public T2 Item2;

        /// <summary>
        /// Being a struct, the tuple is copied on assignment, and the default ValueType equality
        /// compares its items field by field.
        /// </summary>
        public TupleS(T1 Item1, T2 Item2)
        {
            this.Item1 = Item1;
            this.Item2 = Item2;
        }
    }

    /// <summary>
    /// The three- to six-item structs follow the same pattern, with one public field per type
    /// parameter, each set by the constructor.
    /// </summary>
    public struct TupleS<T1, T2, T3>
    {
        public T1 Item1;
        public T2 Item2;
        public T3 Item3;
        public TupleS(T1 Item1, T2 Item2, T3 Item3)
        {
            this.Item1 = Item1;
            this.Item2 = Item2;
            this.Item3 = Item3;
        }
    }

    public struct TupleS<T1, T2, T3, T4>
    {
        public T1 Item1;
        public T2 Item2;
        public T3 Item3;
        public T4 Item4;

        public TupleS(T1 Item1, T2 Item2, T3 Item3, T4 Item4)
        {
            this.Item1 = Item1;
            this.Item2 = Item2;
            this.Item3 = Item3;
            this.Item4 = Item4;
        }
    }

    public struct TupleS<T1, T2, T3, T4, T5>
    {
        public T1 Item1;
        public T2 Item2;
        public T3 Item3;
        public T4 Item4;
        public T5 Item5;
        public TupleS(T1 Item1, T2 Item2, T3 Item3, T4 Item4, T5 Item5)
        {
            this.Item1 = Item1;
            this.Item2 = Item2;
            this.Item3 = Item3;
            this.Item4 = Item4;
            this.Item5 = Item5;
        }
    }

    public struct TupleS<T1, T2, T3, T4, T5, T6>
    {
        public T1 Item1;
        public T2 Item2;
        public T3 Item3;
        public T4 Item4;
        public T5 Item5;
        public T6 Item6;
        public TupleS(T1 Item1, T2 Item2, T3 Item3, T4 Item4, T5 Item5, T6 Item6)
        {
            this.Item1 = Item1;
            this.Item2 = Item2;
            this.Item3 = Item3;
            this.Item4 = Item4;
            this.Item5 = Item5;
            this.Item6 = Item6;
        }
    }

    /// <summary>
    /// As a class with no Equals override, instances compare by reference, and a change to Item is
    /// seen through every shared reference.
    /// </summary>
    public class TupleC<T>
    {
        public T Item;

        public TupleC(T Item)
        {
            this.Item = Item;
        }
        //сравнение - Item1 должен быть IComparable
        public static int Comp1(TupleC<T> a, TupleC<T> b)
        {
            // `as IComparable` gives null when a.Item does not implement the interface, and the
            // call then throws NullReferenceException. The signature matches
            // Comparison<TupleC<T>>, so the method can be passed to List<T>.Sort.
            return (a.Item as IComparable).CompareTo(b.Item as IComparable);
        }
        #region переопределение методов класса object

        public override string ToString()
        {
            // A null Item throws here, because ToString is called on it directly.
            return Item.ToString();
        }

        #endregion переопределение методов класса object
    }

    //кортеж с настраиваемыми компараторами
    public class TupleC<T1, T2>
    {
        #region свойства
        /// <summary>
        /// первый элемент кортежа
        /// </summary>
        public T1 Item1;
        /// <summary>
        /// второй элемент кортежа
        /// </summary>
        public T2 Item2;
        #endregion свойства

        #region конструкторы
        /// <summary>
        /// конструктор для создания кортежа с известными значениями его элементов.
        /// </summary>
        /// <param name="Item1">первый элемент кортежа</param>
        /// <param name="Item2">второй элемент кортежа</param>
        public TupleC(T1 Item1, T2 Item2)
        {
            this.Item1 = Item1;
            this.Item2 = Item2;
        }
        #endregion конструкторы

        #region статические методы
        //сравнение - Item1 должен быть IComparable
        public static int Comp1(TupleC<T1, T2> a, TupleC<T1, T2> b)
        {
            // Comp1 and Comp2 differ only in which item they compare. Sorting with one of them
            // orders by that item alone, and List<T>.Sort does not keep the order of ties.
            return (a.Item1 as IComparable).CompareTo(b.Item1 as IComparable);
        }
        //сравнение - Item2 должен быть IComparable
        public static int Comp2(TupleC<T1, T2> a, TupleC<T1, T2> b)
        {
            return (a.Item2 as IComparable).CompareTo(b.Item2 as IComparable);
        }
        #endregion статические методы

        #region переопределение методов класса object
        /// <summary>
        /// переопределение стандартной функции для вывода значений полей объекта
        /// </summary>
        public override string ToString()
        {
            // DateTime items are formatted as day.month.year with 24-hour time and milliseconds,
            // and the two parts are joined by " | ". Other items use their own ToString, so a null
            // item throws.
            return (Item1 is DateTime ? ((DateTime)Convert.ChangeType(Item1, typeof(DateTime))).ToString("dd.MM.yyyy HH:mm:ss.fff") : Item1.ToString())
                + " | "
                + (Item2 is DateTime ? ((DateTime)Convert.ChangeType(Item2, typeof(DateTime))).ToString("dd.MM.yyyy HH:mm:ss.fff") : Item2.ToString());
        }
        #endregion переопределение методов класса object
    }

    /// <summary>
    /// The three- to five-item class tuples only hold values; they have no comparers and no
    /// ToString override.
    /// </summary>
    public class TupleC<T1, T2, T3>
    {
        public T1 Item1;
        public T2 Item2;
        public T3 Item3;

        public TupleC(T1 Item1, T2 Item2, T3 Item3)
        {
            this.Item1 = Item1;
            this.Item2 = Item2;
            this.Item3 = Item3;
        }
    }

    public class TupleC<T1, T2, T3, T4>
    {
        public T1 Item1;
        public T2 Item2;
        public T3 Item3;
        public T4 Item4;

        public TupleC(T1 Item1, T2 Item2, T3 Item3, T4 Item4)
        {
            this.Item1 = Item1;
            this.Item2 = Item2;
            this.Item3 = Item3;
            this.Item4 = Item4;
        }
    }

    public class TupleC<T1, T2, T3, T4, T5>
    {
        public T1 Item1;
        public T2 Item2;
        public T3 Item3;
        public T4 Item4;
        public T5 Item5;

        public TupleC(T1 Item1, T2 Item2, T3 Item3, T4 Item4, T5 Item5)
        {
            this.Item1 = Item1;
            this.Item2 = Item2;
            this.Item3 = Item3;
            this.Item4 = Item4;
            this.Item5 = Item5;
        }
    }
}
