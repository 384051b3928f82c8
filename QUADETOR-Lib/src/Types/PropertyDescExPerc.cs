/*
 * Derives a ratio from several descriptors. The first one's float value is divided by each
 * following one's value in turn, then by p100. Values 50 and 200 with p100 0.01 give 0.25 / 0.01 =
 * 25.
 */
using System;

namespace QUADETOR.Types
{
    public class PropertyDescExPerc : PropertyDescEx
    {
        public PropertyDescEx[] Props;
        public float p100;
        public PropertyDescExPerc(PropertyDescEx[] props, string Unit,float p100)
        {
            Props = props;
            this.p100 = p100;
            // The new unit is set on the clone rather than on the first descriptor's attribute.
            QuantityAtribute = props[0].QuantityAtribute.Clone();
            QuantityAtribute.unit = Unit;
        }

        public override object GetValue(object objekt)
        {
            try
            {
                // The (float) casts unbox, so every member must return a boxed float; null or any
                // other type throws and the result is null. A zero divisor gives infinity, not an
                // exception.
                float fl = (float)Props[0].GetValue(objekt);
                for (int i = Props.Length, j = 1; j < i; j++)
                {
                    fl /= (float)Props[j].GetValue(objekt);
                }
                return fl / p100;
            }
            catch { }
            return null;
        }

        public override string GetName()
        {
            return Props[0].GetName();
        }

        public override Type GetReturnType()
        {
            return typeof(float);
        }

        public override Type GetBaseType()
        {
            return Props[0].GetBaseType();
        }
    }
}
