/*
 * Adds a multiplication factor to value descriptors and groups descriptors of the same name across
 * object types. CreateMulProp is the entry point: it either replaces the factor on an existing
 * multiplying wrapper or wraps the descriptor in the multiplying class that matches its kind. Each
 * wrapper scales only finite numeric results and leaves NaN, infinity and other values as they
 * are. PropDescMulty collects descriptors that share a name and unit and, on read, answers with
 * the first member whose base type fits the object. PropDescMultyMul scales that answer.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace QUADETOR.Types
{
    public class PropertyDescExMul : PropertyDescEx
    {
        /// <summary>
        /// Factor applied on read. It defaults to 1, so the one-argument constructor gives an
        /// unscaled wrapper that shares the source's Props and attribute.
        /// </summary>
        public double mul=1;
        public PropertyDescExMul(PropertyDescEx prop,double mul)
        {
            Props=prop.Props;
            QuantityAtribute=prop.QuantityAtribute;
            this.mul=mul;
        }

        public PropertyDescExMul(PropertyDescEx prop)
        {
            Props = prop.Props;
            QuantityAtribute = prop.QuantityAtribute;
        }

        public override object GetValue(object objekt)
        {
            // Finite float or double results are multiplied and returned as double, so mul 0.001
            // and 2500f give 2.5. NaN, infinity, null and other types pass through unchanged.
            object o = base.GetValue(objekt);
            if (o is float)
            {
                float f = (float)o;
                if (!QUADETORConvert.IsNaNorInfinity(f))
                    return mul * f;
            }
            else if (o is double)
            {
                double d = (double)o;
                if (!QUADETORConvert.IsNaNorInfinity(d))
                    return mul * d;
            }
            return o;
        }

        

        /// <summary>
        /// An existing multiplying wrapper gets its factor replaced in place and is returned as is,
        /// so every holder of that instance sees the new factor. FloatArray2Mul, IHarmMul and
        /// PropDescMultyMul derive from the classes tested below them, so their checks must come
        /// first or they would be wrapped again. A PropertyDescExNULL is returned unscaled, and
        /// anything else gets a generic PropertyDescExMul.
        /// </summary>
        public static PropertyDescEx CreateMulProp(PropertyDescEx Prop, double mul)
        {
            if (Prop is PropertyDescExMul)
            {
                (Prop as PropertyDescExMul).mul = mul;
                return Prop;
            }
                
            if (Prop is PropertyDescExFloatArray2Mul)
            {
                (Prop as PropertyDescExFloatArray2Mul).mul = mul;
                return Prop;
            }
                
            if (Prop is PropertyDescExIHarmMul)
            {
                (Prop as PropertyDescExIHarmMul).mul = mul;
                return Prop;
            }
                
            if (Prop is PropDescMultyMul)
            {
                (Prop as PropDescMultyMul).mul = mul;
                return Prop;
            }
                

            if (Prop is PropertyDescExFloatArray2)
                return new PropertyDescExFloatArray2Mul(Prop as PropertyDescExFloatArray2, mul);

            if (Prop is PropertyDescExIHarm)
                return new PropertyDescExIHarmMul(Prop as PropertyDescExIHarm, mul);

            if (Prop is PropDescMulty)
                return new PropDescMultyMul(Prop as PropDescMulty, mul);

            if (Prop is PropertyDescExNULL)
                return Prop;

            return new PropertyDescExMul(Prop, mul);
        }
    }






    /// <summary>
    /// Multiplying variant of PropertyDescExFloatArray2 that keeps the source's Props and
    /// attribute. It scales only float results, so a double from the base passes through unscaled.
    /// </summary>
    public class PropertyDescExFloatArray2Mul : PropertyDescExFloatArray2
    {
        public double mul = 1;

        public PropertyDescExFloatArray2Mul(PropertyDescExFloatArray2 prop)
        {
            Props = prop.Props;
            QuantityAtribute = prop.QuantityAtribute;
        }

        public PropertyDescExFloatArray2Mul(PropertyDescExFloatArray2 prop, double mul)
        {
            Props = prop.Props;
            QuantityAtribute = prop.QuantityAtribute;
            this.mul = mul;
        }

        public override object GetValue(object objekt)
        {
            // A finite float is replaced by mul times itself, as a double, so mul 2 and 1.5f give
            // 3.0.
            object o = base.GetValue(objekt);
            if (o is float)
            {
                float f = (float)o;
                if (!QUADETORConvert.IsNaNorInfinity(f))
                    o = mul * f;
            }
            return o;
        }


    }

    /// <summary>
    /// Applies the same float-only scaling to PropertyDescExIHarm results.
    /// </summary>
    public class PropertyDescExIHarmMul : PropertyDescExIHarm
    {
        public double mul = 1;
        public PropertyDescExIHarmMul(PropertyDescExIHarm prop)
        {
            Props = prop.Props;
            QuantityAtribute = prop.QuantityAtribute;
        }

        public PropertyDescExIHarmMul(PropertyDescExIHarm prop, double mul)
        {
            Props = prop.Props;
            QuantityAtribute = prop.QuantityAtribute;
            this.mul = mul;
        }

        public override object GetValue(object objekt)
        {
            object o = base.GetValue(objekt);
            if (o is float)
            {
                float f = (float)o;
                if (!QUADETORConvert.IsNaNorInfinity(f))
                    o = mul * f;
            }
            return o;
        }

    }

    /// <summary>
    /// Group of descriptors that share one name and unit, each meant for a different object type.
    /// Its own Props list hides the inherited Props, so the members here work on the list.
    /// </summary>
    public class PropDescMulty : PropertyDescEx
    {
        public List<PropertyDescEx> Props;
        public string Name;

        public PropDescMulty()
        {
            
        }
        public PropDescMulty(PropertyDescEx prop)
        {
            this.QuantityAtribute = prop.QuantityAtribute;
            Name = prop.GetName();
            Props = new List<PropertyDescEx>();
            Props.Add(prop);
        }

        public static void AddList(List<PropertyDescEx> props, List<PropDescMulty> list)
        {
            foreach (PropertyDescEx prop in props)
            {
                Add(prop, list);
            }
        }

        public static void AddList(List<PropertyDescEx> props, List<PropDescMulty> list, bool IncludeHidden)
        {
            foreach (PropertyDescEx prop in props)
            {
                // Descriptors whose attribute DataType is HiddenData are skipped unless
                // IncludeHidden is true.
                if (IncludeHidden || prop.QuantityAtribute.DataType != Structures.DataTypeEnum.HiddenData)
                    Add(prop, list);
            }
        }

        /// <summary>
        /// Searches the list in order for a group with the same name and an equal unit string. The
        /// descriptor joins the first match, or starts a new group if there is none. Adding the
        /// same descriptor twice puts it in its group twice.
        /// </summary>
        public static void Add(PropertyDescEx prop,List<PropDescMulty> list)
        {
            string name = prop.GetName();
            string unit = prop.QuantityAtribute.unit;

            foreach (PropDescMulty pd in list)
            {
                if (pd.Name == name && pd.QuantityAtribute.unit == unit)
                {
                    pd.Props.Add(prop);
                    return;
                }
            }
            list.Add(new PropDescMulty(prop));
        }
        

        /// <summary>
        /// Adds the descriptor for type t found under the group's name, unless a member already has
        /// exactly that base type or the lookup returns null.
        /// </summary>
        public void Add(Type t)
        {
            foreach (PropertyDescEx pd in Props)
            {
                if (pd.GetBaseType() == t)
                    return;
            }
            
           PropertyDescEx p = PropertyDescEx.GetByName2(GetName(),t);
           if(p!=null)
            Props.Add(p);
        }

        public override object GetValue(object objekt)
        {
            // objekt must not be null. The first member whose base type is the object's type or
            // one of its ancestors answers, so list order decides when several fit. With no fit
            // the result is null.
            Type tp = objekt.GetType();
            foreach (PropertyDescEx pd in Props)
            {
                if (pd.GetBaseType().IsAssignableFrom(tp))
                    return pd.GetValue(objekt);
            }

            return null;
        }

        /// <summary>
        /// Unlike GetValue, this requires an exact base-type match.
        /// </summary>
        public PropertyDescEx GetPropByType(Type t)
        {
            foreach (PropertyDescEx pd in Props)
            {
                if (pd.GetBaseType() == t)
                    return pd;
            }
            return null;
        }

        public override Type GetReturnType()
        {
            // Uses the first member, so the group must not be empty.
            return Props[0].GetReturnType();
        }

        public override string ToString()
        {
            // A group named "Ua" with three members prints "Ua(3)".
            return Name +"("+ Props.Count.ToString()+")";
        }

        public override string GetName()
        {
            return Name;
        }
    }

    /// <summary>
    /// Both constructors copy the reference to the source's list, so the wrapper and the source
    /// share one member list and later additions show in both.
    /// </summary>
    public class PropDescMultyMul : PropDescMulty
    {
        public double mul = 1;

        public PropDescMultyMul(PropDescMulty prop)
        {
            this.Name = prop.GetName();
            Props = prop.Props;
            QuantityAtribute = prop.QuantityAtribute;
        }

        public PropDescMultyMul(PropDescMulty prop,double mul)
        {
            this.Name = prop.GetName();
            Props = prop.Props;
            QuantityAtribute = prop.QuantityAtribute;
            this.mul = mul;
        }

        public override object GetValue(object objekt)
        {
            // Scales finite float or double results from the chosen member, returned as double.
            object o = base.GetValue(objekt);
            if (o is float)
            {
                float f = (float)o;
                if (!QUADETORConvert.IsNaNorInfinity(f))
                    return mul * f;
            }
            else if (o is double)
            {
                double d = (double)o;
                if (!QUADETORConvert.IsNaNorInfinity(d))
                    return mul * d;
            }
            return o;
        }

    }
}
