/*
 * Builds at runtime, and caches per type and property name, a MyPropDesc subclass whose
 * GetValueDouble calls that property's getter on the object passed in. Callers use GetValueDouble
 * to read a numeric property without reflection on each call. NULLProp and MyPropDescNan both
 * return NaN for any object.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using QUADETOR.Types;
using QUADETOR.Lib;

namespace ENVIS.Model
{
	public abstract class MyPropDesc
	{
		/// <summary>
		/// Cache of generated descriptors keyed by (type, property name), so each pair generates
		/// one type.
		/// </summary>
		static Dictionary<TupleS<Type, String>, MyPropDesc> buff = new Dictionary<TupleS<Type, string>, MyPropDesc>();
		/// <summary>
		/// Numbers the generated types _c1, _c2 and so on, keeping names unique within the shared
		/// module.
		/// </summary>
		static int cnt = 0;

		public abstract double GetValueDouble(object component);

		public static MyPropDesc GetPropertyDescriptor(string prop, Type typ)
		{
			TupleS<Type, string> tss = new TupleS<Type, string>(typ, prop);
			MyPropDesc val;
			if (buff.TryGetValue(tss, out val))
			{
				return val;
			}

			// A missing property returns null and stores nothing, so the lookup is repeated on the
			// next call.
			PropertyInfo pi = typ.GetProperty(prop);
			if (pi == null)
			{
				return null;
			}
			const MethodAttributes propMethodAttrs = MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.Public;
			TypeBuilder tb = QUADETOR.Lib.TypeBuildDesc.MB.DefineType("_c" + (++cnt), TypeAttributes.Public, typeof(MyPropDesc));
			MethodInfo fiGet = pi.GetGetMethod();
			MethodBuilder mb = tb.DefineMethod("GetValueDouble", propMethodAttrs, typeof(double), new Type[] { typeof(object) });
			ILGenerator il = mb.GetILGenerator();
			// Argument 1 is the component; the getter is called on it with a virtual call and its
			// result returned directly.
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Callvirt, fiGet);
			il.Emit(OpCodes.Ret);

			// CreateType completes the type, and the single instance is cached before it is
			// returned.
			val = Activator.CreateInstance(tb.CreateType()) as MyPropDesc;
			buff.Add(tss, val);

			return val;
		}

		static MyPropDesc GetPropertyDescriptorNULL()
		{
			const MethodAttributes propMethodAttrs = MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.Public;

			TypeBuilder tb = QUADETOR.Lib.TypeBuildDesc.MB.DefineType("MyPropDescNULL", TypeAttributes.Public, typeof(MyPropDesc));
			MethodBuilder mb = tb.DefineMethod("GetValueDouble", propMethodAttrs, typeof(double), new Type[] { typeof(object) });
			ILGenerator il = mb.GetILGenerator();
			// Always-NaN property result used as a placeholder descriptor.
			il.Emit(OpCodes.Ldc_R8, Double.NaN);
			il.Emit(OpCodes.Ret);

			return Activator.CreateInstance(tb.CreateType()) as MyPropDesc;
		}

		/// <summary>
		/// Created once, during static initialization of MyPropDesc, which is the only caller of
		/// GetPropertyDescriptorNULL.
		/// </summary>
		public static MyPropDesc NULLProp = GetPropertyDescriptorNULL();
	}
	public class MyPropDescNan : MyPropDesc
	{
		private MyPropDescNan()
		{
		}

		public override double GetValueDouble(object component)
		{
			return Double.NaN;
		}

		/// <summary>
		/// The single instance; the private constructor prevents others.
		/// </summary>
		public static MyPropDescNan Val = new MyPropDescNan();

		public override string ToString()
		{
			return "NaNProp";
		}
	}
}
