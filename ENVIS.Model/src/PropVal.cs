/*
 * Wraps one double as a PropBase property value and renders it as text the same way through both
 * string overrides.
 */
using System;




namespace ENVIS.Model{
    public class PropVal : PropBase
    {
        public Double Value;
        public PropVal(Double Value)
        {
            this.Value = Value;
        }

        public override string ToString()
        {
            return Value.ToString();
        }
        public override string ToStringNum()
        {
            return Value.ToString();
        }
    }
}
