/*
 * Describes a value backed by a public field of ConfigBase; the field is found by name, and every
 * emit request gets the same CfgVal, which reads that field through the archive's Cfg.
 */
using System.Reflection;
using System.Reflection.Emit;
using QUADETOR.Lib;


namespace ENVIS.Model
{
	public class CfgPropDesc : PropDesc
	{
		CfgVal val;

		private CfgPropDesc(FieldInfo field)
		{
			this.val = new CfgVal(field);
			retType = field.FieldType;
		}


		public override GetVal GetMSILVal(UniTypeDescription typeDesc, int index)
		{
			return val;
		}

		public static CfgPropDesc Create(string name)
		{

			FieldInfo fi = typeof(ConfigBase).GetField(name);
			// An unknown field name gives null rather than an exception, so callers must check the
			// result.
			return fi == null ? null : new CfgPropDesc(fi);

		}


	}
}
