// Stand-in for DevExpress XPO (not served by any registry): criteria that filter in-memory objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering.Exceptions;
using DevExpress.Data.Filtering.Helpers;

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// Only the six comparisons exist here; the DevExpress BinaryOperatorType also has arithmetic
    /// and bitwise members such as Plus, Modulo and BitwiseAnd.
    /// </summary>
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual }
    /// <summary>
    /// DevExpress also defines Plus, Minus and BitwiseNot here; this stub has only Not and IsNull.
    /// </summary>
    public enum UnaryOperatorType { Not, IsNull }
    public enum GroupOperatorType { And, Or }
    /// <summary>
    /// DevExpress also has Exists and Avg among others; this stub has only these four.
    /// </summary>
    public enum Aggregate { Count, Max, Min, Sum }

    /// <summary>Base of every criterion; evaluates itself against an object in memory.</summary>
    [Serializable]
    public abstract class CriteriaOperator
    {
        /// <summary>Reads the aggregate forms "Max(path)", "Min(path)", "Sum(path)", "Count()"; a bare path gives the property.</summary>
        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            // Only aggregate forms and bare property names are read, and parameters is ignored.
            // DevExpress parses the full criteria language, including comparisons, And/Or and ?
            // parameters. Here a text without a parenthesis is taken whole as one property name,
            // and any other parenthesised form throws CriteriaParserException.
            if (string.IsNullOrWhiteSpace(criteria)) return null;
            string text = criteria.Trim();
            int open = text.IndexOf('(');
            if (open < 0) return new OperandProperty(text.Trim('[', ']'));
            Aggregate type;
            if (!text.EndsWith(")") || !Enum.TryParse(text.Substring(0, open).Trim(), true, out type))
                throw new CriteriaParserException("Criteria form not supported: " + criteria);
            string inner = text.Substring(open + 1, text.Length - open - 2).Trim().Trim('[', ']');
            return new AggregateOperand(inner.Length == 0 ? null : new OperandProperty(inner), type);
        }

        public static CriteriaOperator operator &(CriteriaOperator left, CriteriaOperator right) { return GroupOperator.Combine(GroupOperatorType.And, left, right); }
        public static CriteriaOperator operator |(CriteriaOperator left, CriteriaOperator right) { return GroupOperator.Combine(GroupOperatorType.Or, left, right); }
        public static CriteriaOperator operator !(CriteriaOperator operand) { return new NotOperator(operand); }

        /// <summary>Value of this criterion for the given object (properties are read from it).</summary>
        public abstract object Evaluate(object target);

        /// <summary>True when the object meets the criterion (a null criterion is met by every object).</summary>
        public static bool Fit(CriteriaOperator criteria, object target)
        {
            if (ReferenceEquals(criteria, null)) return true;
            return CriteriaEvaluator.ToBool(criteria.Evaluate(target));
        }

        public static string ToString(CriteriaOperator criteria) { return ReferenceEquals(criteria, null) ? string.Empty : criteria.ToString(); }
        public abstract string LegacyToString();
        public override string ToString() { return LegacyToString(); }
    }

    [Serializable]
    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; private set; }
        public override object Evaluate(object target) { return CriteriaEvaluator.GetPath(target, PropertyName); }
        public override string LegacyToString() { return "[" + PropertyName + "]"; }
    }

    [Serializable]
    public class OperandValue : CriteriaOperator
    {
        public OperandValue(object value) { Value = value; }
        public object Value { get; private set; }
        public override object Evaluate(object target) { return Value; }
        public override string LegacyToString() { return Value is string ? "'" + ((string)Value).Replace("'", "''") + "'" : Convert.ToString(Value ?? "null", System.Globalization.CultureInfo.InvariantCulture); }
    }

    [Serializable]
    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator(CriteriaOperator opLeft, CriteriaOperator opRight, BinaryOperatorType type) { LeftOperand = opLeft; RightOperand = opRight; OperatorType = type; }
        public BinaryOperator(string propertyName, object value, BinaryOperatorType type) : this(new OperandProperty(propertyName), new OperandValue(value), type) { }
        public BinaryOperator(string propertyName, object value) : this(propertyName, value, BinaryOperatorType.Equal) { }

        public CriteriaOperator LeftOperand { get; private set; }
        public CriteriaOperator RightOperand { get; private set; }
        public BinaryOperatorType OperatorType { get; private set; }

        public override object Evaluate(object target)
        {
            object l = LeftOperand.Evaluate(target);
            object r = RightOperand.Evaluate(target);
            switch (OperatorType)
            {
                case BinaryOperatorType.Equal: return CriteriaEvaluator.AreEqual(l, r);
                case BinaryOperatorType.NotEqual: return !CriteriaEvaluator.AreEqual(l, r);
                case BinaryOperatorType.Greater: return l != null && r != null && CriteriaEvaluator.Compare(l, r) > 0;
                case BinaryOperatorType.Less: return l != null && r != null && CriteriaEvaluator.Compare(l, r) < 0;
                case BinaryOperatorType.GreaterOrEqual: return l != null && r != null && CriteriaEvaluator.Compare(l, r) >= 0;
                default: return l != null && r != null && CriteriaEvaluator.Compare(l, r) <= 0;
            }
        }

        /// <summary>Two comparisons joined: the result still reads as a BinaryOperator for callers that keep it in one.</summary>
        public static BinaryOperator operator &(BinaryOperator left, BinaryOperator right) { return Join(GroupOperatorType.And, left, right); }
        public static BinaryOperator operator |(BinaryOperator left, BinaryOperator right) { return Join(GroupOperatorType.Or, left, right); }

        static BinaryOperator Join(GroupOperatorType type, BinaryOperator left, BinaryOperator right)
        {
            if (ReferenceEquals(left, null)) return right;
            if (ReferenceEquals(right, null)) return left;
            return new JoinedOperator(type, left, right);
        }

        sealed class JoinedOperator : BinaryOperator
        {
            readonly CriteriaOperator group;
            public JoinedOperator(GroupOperatorType type, BinaryOperator left, BinaryOperator right) : base(left, right, BinaryOperatorType.Equal)
            {
                group = GroupOperator.Combine(type, left, right);
            }
            public override object Evaluate(object target) { return group.Evaluate(target); }
            public override string LegacyToString() { return group.LegacyToString(); }
        }

        static readonly string[] symbols = { "=", "<>", ">", "<", "<=", ">=" };
        public override string LegacyToString() { return CriteriaOperator.ToString(LeftOperand) + " " + symbols[(int)OperatorType] + " " + CriteriaOperator.ToString(RightOperand); }
    }

    [Serializable]
    public class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator(UnaryOperatorType operatorType, CriteriaOperator operand) { OperatorType = operatorType; Operand = operand; }
        public UnaryOperator(UnaryOperatorType operatorType, string propertyName) : this(operatorType, new OperandProperty(propertyName)) { }
        public CriteriaOperator Operand { get; private set; }
        public UnaryOperatorType OperatorType { get; private set; }

        public override object Evaluate(object target)
        {
            object v = Operand.Evaluate(target);
            if (OperatorType == UnaryOperatorType.IsNull) return v == null || v is DBNull;
            return !CriteriaEvaluator.ToBool(v);
        }

        public override string LegacyToString()
        {
            return OperatorType == UnaryOperatorType.IsNull ? CriteriaOperator.ToString(Operand) + " Is Null" : "Not (" + CriteriaOperator.ToString(Operand) + ")";
        }
    }

    [Serializable]
    public class NullOperator : UnaryOperator
    {
        public NullOperator(string propertyName) : base(UnaryOperatorType.IsNull, propertyName) { }
    }

    [Serializable]
    public class NotOperator : UnaryOperator
    {
        public NotOperator(CriteriaOperator operand) : base(UnaryOperatorType.Not, operand) { }
    }

    /// <summary>Criteria joined by And / Or (what the & and | operators build).</summary>
    [Serializable]
    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type;
            Operands = operands.Where(o => !ReferenceEquals(o, null)).ToList();
        }

        public GroupOperatorType OperatorType { get; private set; }
        public List<CriteriaOperator> Operands { get; private set; }

        /// <summary>Joins the operands, leaving out nulls; null when none is left, the operand itself when one is.</summary>
        public static CriteriaOperator Combine(GroupOperatorType opType, params CriteriaOperator[] operands)
        {
            List<CriteriaOperator> list = new List<CriteriaOperator>();
            foreach (CriteriaOperator op in operands)
            {
                if (ReferenceEquals(op, null)) continue;
                GroupOperator g = op as GroupOperator;
                if (g != null && g.OperatorType == opType) list.AddRange(g.Operands);
                else list.Add(op);
            }
            if (list.Count == 0) return null;
            if (list.Count == 1) return list[0];
            return new GroupOperator(opType, list);
        }

        public override object Evaluate(object target)
        {
            if (OperatorType == GroupOperatorType.And) return Operands.All(op => Fit(op, target));
            return Operands.Any(op => Fit(op, target));
        }

        public override string LegacyToString()
        {
            return "(" + string.Join(OperatorType == GroupOperatorType.And ? " And " : " Or ", Operands.Select(o => CriteriaOperator.ToString(o))) + ")";
        }
    }

    [Serializable]
    public class InOperator : CriteriaOperator
    {
        public InOperator(string propertyName, IEnumerable values)
        {
            LeftOperand = new OperandProperty(propertyName);
            Values = values == null ? new List<object>() : values.Cast<object>().ToList();
        }

        public CriteriaOperator LeftOperand { get; private set; }
        public List<object> Values { get; private set; }

        public override object Evaluate(object target)
        {
            object l = LeftOperand.Evaluate(target);
            return Values.Any(v => CriteriaEvaluator.AreEqual(l, v));
        }

        public override string LegacyToString() { return CriteriaOperator.ToString(LeftOperand) + " In (" + string.Join(", ", Values.Select(v => new OperandValue(v).LegacyToString())) + ")"; }
    }

    [Serializable]
    public class BetweenOperator : CriteriaOperator
    {
        public BetweenOperator(string testProperty, object beginValue, object endValue)
        {
            TestExpression = new OperandProperty(testProperty); BeginValue = beginValue; EndValue = endValue;
        }
        public CriteriaOperator TestExpression { get; private set; }
        public object BeginValue { get; private set; }
        public object EndValue { get; private set; }

        public override object Evaluate(object target)
        {
            object v = TestExpression.Evaluate(target);
            if (v == null || BeginValue == null || EndValue == null) return false;
            return CriteriaEvaluator.Compare(v, BeginValue) >= 0 && CriteriaEvaluator.Compare(v, EndValue) <= 0;
        }

        public override string LegacyToString() { return CriteriaOperator.ToString(TestExpression) + " Between(" + new OperandValue(BeginValue).LegacyToString() + ", " + new OperandValue(EndValue).LegacyToString() + ")"; }
    }

    /// <summary>A function by name over operands; "Like" (with % and _ wildcards) is the one evaluated here.</summary>
    [Serializable]
    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator(string customFunctionName, params CriteriaOperator[] operands) { Name = customFunctionName; Operands = operands.ToList(); }
        public string Name { get; private set; }
        public List<CriteriaOperator> Operands { get; private set; }

        public override object Evaluate(object target)
        {
            // Every function other than a two-operand Like throws here. The DevExpress in-memory
            // evaluator handles its built-in functions.
            if (!string.Equals(Name, "Like", StringComparison.OrdinalIgnoreCase) || Operands.Count != 2)
                throw new NotSupportedException("Function not supported in memory: " + Name);
            return CriteriaEvaluator.Like(Operands[0].Evaluate(target), Operands[1].Evaluate(target));
        }

        public override string LegacyToString() { return Name + "(" + string.Join(", ", Operands.Select(o => CriteriaOperator.ToString(o))) + ")"; }
    }

    /// <summary>An aggregate over the queried objects themselves (Max(x), Count() ...), as Session.Evaluate computes it.</summary>
    [Serializable]
    public class AggregateOperand : CriteriaOperator
    {
        public AggregateOperand(CriteriaOperator aggregatedExpression, Aggregate type) { AggregatedExpression = aggregatedExpression; AggregateType = type; }
        public CriteriaOperator AggregatedExpression { get; private set; }
        public Aggregate AggregateType { get; private set; }

        public override object Evaluate(object target) { return EvaluateOver(target as IEnumerable ?? new object[0]); }

        /// <summary>Computes the aggregate over the given objects (null for Max/Min/Sum of none).</summary>
        public object EvaluateOver(IEnumerable objects)
        {
            List<object> items = objects.Cast<object>().ToList();
            if (AggregateType == Aggregate.Count) return items.Count;
            List<object> values = items.Select(o => AggregatedExpression.Evaluate(o)).Where(v => v != null && !(v is DBNull)).ToList();
            if (values.Count == 0) return null;
            switch (AggregateType)
            {
                case Aggregate.Max: return values.Aggregate((x, y) => CriteriaEvaluator.Compare(x, y) >= 0 ? x : y);
                case Aggregate.Min: return values.Aggregate((x, y) => CriteriaEvaluator.Compare(x, y) <= 0 ? x : y);
                default: return values.Aggregate(CriteriaEvaluator.Add);
            }
        }

        public override string LegacyToString() { return AggregateType + "(" + CriteriaOperator.ToString(AggregatedExpression) + ")"; }
    }
}
