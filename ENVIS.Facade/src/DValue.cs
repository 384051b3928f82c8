/*
 * Holds one computed amount for a description, its counter growth and money value, both starting
 * at double.MinValue as a no-value mark that the calculators check before reporting; DValueRange
 * adds the time span of a gap.
 */
using System;

namespace ENVIS.Facade
{
    public class DValue
    {
        public DDescription Desc;
        public double Value;
        public double Money;

        /// <summary>
        /// Copies the three fields; the description object is shared, not copied.
        /// </summary>
        public DValue(DValue val)
        {
            this.Desc = val.Desc;
            this.Value = val.Value;
            this.Money = val.Money;
        }

        public DValue(DDescription desc)
        {
            this.Desc = desc;
            Value = double.MinValue;
            Money = double.MinValue;
        }

        public override string ToString()
        {
            double quDiv = Desc.Quantity.GetDiv();
            string quPrefix = Desc.Quantity.GetPrefix();
            return String.Format("{0}:{1}={2:0}{3}/{4:0.00}{5}", Desc.Record.Id, Desc.Quantity.Name, Value, Desc.Quantity.Unit, Money, Desc.MoneyS);
        }

        /// <summary>
        /// Energy quantities show Value divided by the quantity's divisor with prefix and unit,
        /// plus money on a second line when Money is on; other quantities show only money, or null
        /// when money is off.
        /// </summary>
        public string GetValString()
        {
            QuantSetting q = Desc.Quantity;
            double quDiv = q.GetDiv();
            string quPrefix = q.GetPrefix();
            if (q.Energy)
            {
                if (!q.Money)
                    return QUADETOR.Types.QUADETORConvert.DoubleToString2(Value / quDiv, QUADETOR.GUILib.GridFunctions.Digits) + "\u00A0" + quPrefix + q.Unit;
                return QUADETOR.Types.QUADETORConvert.DoubleToString2(Value / quDiv, QUADETOR.GUILib.GridFunctions.Digits) + "\u00A0" + quPrefix + q.Unit + "\r\n" + Money.ToString("0.##") + "\u00A0" + Desc.MoneyS;
            }
            else
            {
                if (!q.Money)
                    return null;
                return Money.ToString("0.##") + "\u00A0" + Desc.MoneyS;
            }
        }

        public void Add(DValue val)
        {
            this.Value += val.Value;
            this.Money += val.Money;
        }
    }

    public class DValueRange : DValue
    {
        public DateTime From;
        public DateTime To;

        public DValueRange(DDescription desc, DateTime From, DateTime To) : base(desc)
        {
            this.From = From;
            this.To = To;
        }
    }
}
