/*
 * Extends the quantity-description attribute with an index array and a return type, and always
 * passes false as the base constructor's fifth argument.
 */
namespace QUADETOR.Structures {
	public class QuantityDescriptArrayAttribute : QuantityDescriptAttribute {
		public int[] Aindexes;
		public RetTyp retTyp;

		public QuantityDescriptArrayAttribute(string userName, string unit, string group, string subgroup, DataTypeEnum DataType, int[] Aindexes, RetTyp retTyp) : 
		base(userName, unit, group, subgroup, false, DataType) {
			this.Aindexes = Aindexes;
			this.retTyp = retTyp;
		}
	}
}
