/*
 * Wraps another descriptor and passes its value through a pair of conversion delegates. On read,
 * convertGet turns the wrapped FROM value into a TO; on write, convertSet turns a TO back into
 * FROM before it is written through the wrapped descriptor. Names, user names, base type and the
 * quantity attribute all come from the wrapped descriptor, so only the value and the return type
 * differ.
 */
using System;


namespace QUADETOR.Types
{
    public class PropertyDescExConvert<FROM, TO> : PropertyDescEx
    {
        public PropertyDescEx Prop = null;

        /// <summary>
        /// Delegate that describes signature of the conversion methods
        /// </summary>
        /// <typeparam name="FROMx">Source type</typeparam>
        /// <typeparam name="TOx">Destination type</typeparam>
        /// <param name="obj">Value to convert</param>
        /// <returns>Value converted</returns>
        public delegate TOx ConvertDelegate<FROMx, TOx>(FROMx obj);

        /// <summary>
        /// Read direction; when null, GetValue returns null.
        /// </summary>
        public ConvertDelegate<FROM, TO> convertGet = null;

        /// <summary>
        /// Write direction; when null, the wrapper is read-only and SetValue returns false.
        /// </summary>
        public ConvertDelegate<TO, FROM> convertSet = null;



        public PropertyDescExConvert(PropertyDescEx prop, ConvertDelegate<FROM, TO> convertGet, ConvertDelegate<TO, FROM> convertSet)
        {
            Prop = prop;
            QuantityAtribute = prop.QuantityAtribute;
            this.convertGet = convertGet;
            this.convertSet = convertSet;
        }

        public override bool CanSetValue()
        {
            return Prop.CanSetValue() && convertSet != null;
        }

        public override Type GetBaseType()
        {
            return Prop.GetBaseType();
        }

        public override string GetName()
        {
            return Prop.GetName();
        }

        public override Type GetReturnType()
        {
            return typeof(TO);
        }

        public override string GetUserName(bool temp, bool SimonPQ)
        {
            return Prop.GetUserName(temp, SimonPQ);
        }

        public override string GetUserNameWithUnit(bool temp, bool SimonPQ)
        {
            return Prop.GetUserNameWithUnit(temp, SimonPQ);
        }

        public override object GetValue(object objekt)
        {
            if (convertGet == null)
                return null;

            // A value that is already a FROM is converted directly. Otherwise Convert.ChangeType
            // coerces it first, so with FROM float an int 3 becomes 3f. That path reads
            // Prop.GetValue again, and exceptions from ChangeType are not caught here.
            object o = Prop.GetValue(objekt);
            if (o is FROM)
                return convertGet((FROM)o);

            return convertGet((FROM)Convert.ChangeType(Prop.GetValue(objekt),typeof(FROM)));
        }

        public override bool SetValue(object objekt, object value)
        {
            if (convertSet == null)
                return false;

            TO ob;
            // value is coerced to TO the same way, then convertSet maps it back and the wrapped
            // descriptor stores it. Its boolean result is returned.
            if (value is TO)
                ob = (TO)value;
            else
                ob = (TO)Convert.ChangeType(value,typeof(TO));

            return Prop.SetValue(objekt, convertSet(ob));
        }
    }
}
