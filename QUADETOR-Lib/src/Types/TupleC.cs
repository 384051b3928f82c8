/*
 * Mutable tuple classes with public fields, plus TupleCD variants whose ToString output comes from
 * a formatter delegate passed to the constructor, so the code that creates an instance chooses the
 * text it shows.
 */
namespace QUADETOR.Types
{
	/// <summary>
	/// Six-item tuple whose fields can be reassigned after construction, unlike the read-only items
	/// of System.Tuple.
	/// </summary>
	public class TupleC<T1,T2,T3,T4,T5,T6>
	{
		public T1 Item1;
		public T2 Item2;
		public T3 Item3;
		public T4 Item4;
		public T5 Item5;
		public T6 Item6;

		public TupleC(T1 Item1, T2 Item2, T3 Item3, T4 Item4, T5 Item5, T6 Item6)
		{
			this.Item1 = Item1;
			this.Item2 = Item2;
			this.Item3 = Item3;
			this.Item4 = Item4;
			this.Item5 = Item5;
			this.Item6 = Item6;
		}
	}

	public class TupleCD<T1, T2> : TupleC<T1,T2>
	{
		/// <summary>
		/// Formatter supplied at construction; ToString invokes it on the current items, so later
		/// changes to the fields show up, and a null formatter makes ToString throw
		/// NullReferenceException.
		/// </summary>
		private ToStringDel toStr;

		public delegate string ToStringDel(T1 Item1, T2 Item2);

		/// <summary>
		/// Inside the constructor the parameter named ToString hides the method of the same name;
		/// it is only stored.
		/// </summary>
		public TupleCD(T1 Item1, T2 Item2, ToStringDel ToString) :
			base(Item1,Item2)
		{
			toStr = ToString;
		}

		public override string ToString()
		{
			return toStr(Item1, Item2);
		}
	}
	/// <summary>
	/// The three- to six-item variants follow the same pattern, each with a delegate signature that
	/// matches its item count.
	/// </summary>
	public class TupleCD<T1, T2, T3> : TupleC<T1, T2,T3>
	{
		private ToStringDel toStr;

		public delegate string ToStringDel(T1 Item1, T2 Item2, T3 Item3);

		public TupleCD(T1 Item1, T2 Item2, T3 Item3, ToStringDel ToString) :
            base(Item1, Item2, Item3)
		{
			toStr = ToString;
		}

		public override string ToString() => toStr(Item1, Item2, Item3);
	}

	public class TupleCD<T1, T2, T3, T4> : TupleC<T1, T2, T3, T4>
	{
		private ToStringDel toStr;

		public delegate string ToStringDel(T1 Item1, T2 Item2, T3 Item3, T4 Item4);

		public TupleCD(T1 Item1, T2 Item2, T3 Item3, T4 Item4, ToStringDel ToString) :
			base(Item1, Item2, Item3,Item4)
		{
			toStr = ToString;
		}

		public override string ToString() => toStr(Item1, Item2, Item3, Item4);
	}

	public class TupleCD<T1, T2, T3, T4, T5> : TupleC<T1, T2, T3, T4, T5>
	{
		private ToStringDel toStr;

		public delegate string ToStringDel(T1 Item1, T2 Item2, T3 Item3, T4 Item4, T5 Item5);

		public TupleCD(T1 Item1, T2 Item2, T3 Item3, T4 Item4, T5 Item5, ToStringDel ToString) :
            base(Item1, Item2, Item3, Item4, Item5)
		{
			toStr = ToString;
		}

		public override string ToString() => toStr(Item1, Item2, Item3, Item4, Item5);
	}

	public class TupleCD<T1, T2, T3, T4, T5, T6> : TupleC<T1, T2, T3, T4, T5, T6>
	{
		private ToStringDel toStr;

		public delegate string ToStringDel(T1 Item1, T2 Item2, T3 Item3, T4 Item4, T5 Item5, T6 Item6);

		public TupleCD(T1 Item1, T2 Item2, T3 Item3, T4 Item4, T5 Item5, T6 Item6, ToStringDel ToString) : 
			base(Item1, Item2, Item3, Item4, Item5,Item6) => this.toStr = ToString;

		public override string ToString() => toStr(Item1, Item2, Item3, Item4, Item5, Item6);

	}

}
