/*
 * Helpers that each emit IL leaving one value on the evaluation stack of a method being generated,
 * starting from argument 0, the instance whose method is emitted. Callers pick a subclass per
 * value source and call AdToMSIL in the order the values are needed. Sources are a method or built
 * field on that instance, a number decoded from a byte-array field, a MyPropDesc applied to a
 * source object, or a field of a Cfg object.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace ENVIS.Model
{
	public abstract class GetVal
	{
		public abstract void AdToMSIL(ILGenerator il);
	}

	public class MethodVal : GetVal
	{
		MethodInfo mi;
		public MethodVal(MethodInfo mi)
		{
			this.mi = mi;
		}

		public override void AdToMSIL(ILGenerator il)
		{
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Call, mi);
		}
	}
	public class FieldVal : GetVal
	{
		FieldBuilder f;
		public FieldVal(FieldBuilder f)
		{
			this.f = f;
		}

		public override void AdToMSIL(ILGenerator il)
		{
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldfld, f);
		}
	}

	public class FieldArrayToFloat : GetVal
	{
		FieldBuilder f;
		int pos;
		string readMet;
		static ConstructorInfo ci = typeof(QUADETOR.Structures.ByteArray).GetConstructor(new Type[] { typeof(byte[]) });
		public FieldArrayToFloat(FieldBuilder f, int pos, string readMet)
		{
			this.f = f;
			this.pos = pos;
			this.readMet = readMet;
		}

		public override void AdToMSIL(ILGenerator il)
		{
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldfld, f);
			// Newobj consumes the byte[] loaded from the field and leaves a new ByteArray, which
			// becomes the instance for the read call; pos is then pushed as its single int
			// argument.
			il.Emit(OpCodes.Newobj, ci);
			il.Emit(OpCodes.Ldc_I4, pos);
			// The read method is resolved by name on each emit and must be an overload taking
			// exactly one int.
			MethodInfo mi = typeof(QUADETOR.Structures.ByteArray).GetMethod(readMet, new Type[] { typeof(int) });
			il.Emit(OpCodes.Call, mi);
		}
	}

	public class VPropVal : GetVal
	{
		FieldBuilder PropFld, srcFld;
		static MethodInfo propGetMet = typeof(MyPropDesc).GetMethod("GetValueDouble");
		int id, srcId;

		public VPropVal(FieldBuilder PropFld, FieldBuilder srcFld, int id, int srcId)
		{
			this.id = id;
			this.srcId = srcId;
			this.PropFld = PropFld;
			this.srcFld = srcFld;
		}

		/// <summary>
		/// Stack after emit: the MyPropDesc at index id of PropFld, then the source object at index
		/// srcId of srcFld, then the double from the virtual GetValueDouble call on them; both
		/// fields must be reference-type arrays because Ldelem_Ref is used.
		/// </summary>
		public override void AdToMSIL(ILGenerator il)
		{
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldfld, PropFld);
			il.Emit(OpCodes.Ldc_I4, id);
			il.Emit(OpCodes.Ldelem_Ref);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldfld, srcFld);
			il.Emit(OpCodes.Ldc_I4, srcId);
			il.Emit(OpCodes.Ldelem_Ref);
			il.Emit(OpCodes.Callvirt, propGetMet);
		}
	}

	public class CfgVal : GetVal
	{
		/// <summary>
		/// Cfg is resolved on UniArchiveBase, so the object whose Cfg field is loaded must be a
		/// UniArchiveBase or derive from it.
		/// </summary>
		internal static FieldInfo fiCfg = typeof(UniArchiveBase).GetField("Cfg");

		internal FieldInfo f;

		public CfgVal(FieldInfo f)
		{
			this.f = f;
		}

		public override void AdToMSIL(ILGenerator il)
		{
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldfld, fiCfg);
			il.Emit(OpCodes.Ldfld, f);
		}
	}

	public class CfgSrcVal : CfgVal
	{
		FieldBuilder srcFld;
		int srcId;

		public CfgSrcVal(FieldInfo f, FieldBuilder srcFld, int srcId) : base(f)
		{
			this.srcFld = srcFld;
			this.srcId = srcId;
		}

		/// <summary>
		/// The Cfg field read here is that of the source object at index srcId of srcFld, not of
		/// argument 0, so those array elements must be UniArchiveBase instances.
		/// </summary>
		public override void AdToMSIL(ILGenerator il)
		{
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldfld, srcFld);
			il.Emit(OpCodes.Ldc_I4, srcId);
			il.Emit(OpCodes.Ldelem_Ref);
			il.Emit(OpCodes.Ldfld, fiCfg);
			il.Emit(OpCodes.Ldfld, f);
		}
	}
}
