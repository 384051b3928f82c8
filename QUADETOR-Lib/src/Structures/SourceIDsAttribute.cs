/*
 * Attribute that stores the integer ID array given to its constructor.
 */
using System;

namespace QUADETOR.Structures {
	public class SourceIDsAttribute : Attribute {
		public int[] IDs;

		public SourceIDsAttribute(int[] IDs) {
			this.IDs = IDs;
		}
	}
}
