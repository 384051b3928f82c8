/*
 * Exposes one 4-byte element of a byte array as a named, typed value that can be read and written,
 * where the array is held by a property of some object. CreateByType picks a subclass from the
 * attribute's return type. Each subclass only changes how the 4 bytes at offset bapos are read and
 * written: plain or _BE calls, for a float or a uint. The uint subclasses also report uint as
 * their return type. The base constructor builds the display attribute and the buffer size that
 * every subclass shares, and Props[0] is the descriptor that yields the byte array.
 */
using QUADETOR.Structures;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace QUADETOR.Types
{
    public class PropertyDescExArrFloat : PropertyDescEx
    {
        /// <summary>
        /// Offset passed to every read and write call on the array.
        /// </summary>
        internal int bapos;
        /// <summary>
        /// Element number; it is appended to the display name and to the name GetName returns.
        /// </summary>
        internal int index;
        /// <summary>
        /// Length of the array that is created when the object has none yet: four bytes for each
        /// entry of the attribute's Aindexes, so 3 entries give 12 bytes.
        /// </summary>
        internal int bytes;

        /// <summary>
        /// Chooses the subclass from atr.retTyp. Any other return type gives null, so callers must
        /// check the result.
        /// </summary>
        public static PropertyDescExArrFloat CreateByType(PropertyDescriptor[] Props, QUADETOR.Structures.QuantityDescriptArrayAttribute atr, int bapos, int index)
        {
            switch (atr.retTyp)
            {
                case RetTyp.Float:
                    return new PropertyDescExArrFloat(Props, atr, bapos, index);
                
                case RetTyp.Float_be:
                    return new PropertyDescExArrFloatBE(Props, atr, bapos, index);
                
                case RetTyp.U32:
                    return new PropertyDescExArrU32(Props, atr, bapos, index);
                
                case RetTyp.U32_be:
                    return new PropertyDescExArrU32BE(Props, atr, bapos, index);
                
                default: return null;
            }
        }

        public PropertyDescExArrFloat(PropertyDescriptor[] Props, QUADETOR.Structures.QuantityDescriptArrayAttribute atr, int bapos,int index)
        {
            this.Props = Props;
            // For the user name "sh,g" the suffix is index*200+100 rather than the index itself,
            // so index 2 gives "sh,g500". Other names just get the index, so "X" with index 2
            // gives "X2".
            if(atr.userName== "sh,g")
                this.QuantityAtribute = new QuantityDescriptAttribute(atr.userName + (index*200+100).ToString(), atr.unit, atr.group, atr.subgroup, atr.DataType);
            else
                this.QuantityAtribute = new QuantityDescriptAttribute(atr.userName + index.ToString(), atr.unit, atr.group,  atr.subgroup,atr.DataType);
            this.bapos = bapos;
            this.index = index;
            bytes = ( atr.Aindexes.Length) * 4;

        }

        public override object GetValue(object objekt)
        {
            try
            {
                // Reads the array afresh on each call. Any exception raised while fetching or
                // reading is swallowed and becomes a null result.
                ByteArray bi = new ByteArray(Props[0].GetValue(objekt) as byte[]);
                return bi.read_float(bapos);
            }
            catch 
            {}

            return null;
        }

        public override bool CanSetValue()
        {
            return true;
        }

        /// <summary>
        /// The (float) cast unboxes, so value must be a boxed float. A boxed double or int throws,
        /// is caught, and the method returns false.
        /// </summary>
        public override bool SetValue(object objekt, object value)
        {
            try
            {
                object o= Props[0].GetValue(objekt);
                // When the object has no array yet, one of length bytes is created and stored on
                // the object before the write.
                if (o == null)
                {
                    o= new byte[bytes];
                    Props[0].SetValue(objekt, o);
                }

                ByteArray bi = new ByteArray(o as byte[]);
                bi.append_float(bapos, (float)value);
                return true;
            }
            catch
            { }

            return false;
        }

        public override Type GetReturnType()
        {
            return typeof(float);
        }

        /// <summary>
        /// Inserts the index before a trailing "_C" so that suffix stays last: "Ua_C" with index 2
        /// becomes "Ua2_C", while "Ua" becomes "Ua2". Names of three characters or fewer skip the
        /// check, so "x_C" becomes "x_C2".
        /// </summary>
        public override string GetName()
        {
            string name = base.GetName();
            int l = name.Length;
            if(l>3 && name[l-2]=='_' && name[l-1]== 'C')
                return name.Remove(l - 2) + index.ToString()+"_C";
            return name+index.ToString();
        }
    }


    /// <summary>
    /// Same naming and buffer handling as the base. Only the read and write calls switch to the _BE
    /// variants, and the return type stays float.
    /// </summary>
    public class PropertyDescExArrFloatBE : PropertyDescExArrFloat
    {
        public PropertyDescExArrFloatBE(PropertyDescriptor[] Props, QUADETOR.Structures.QuantityDescriptArrayAttribute atr, int bapos, int index)
            : base(Props, atr, bapos, index)
        { }

        public override object GetValue(object objekt)
        {
            try
            {
                ByteArray bi = new ByteArray(Props[0].GetValue(objekt) as byte[]);
                return bi.read_float_BE(bapos);
            }
            catch
            { }

            return null;
        }

        public override bool SetValue(object objekt, object value)
        {
            try
            {
                object o = Props[0].GetValue(objekt);
                if (o == null)
                {
                    o = new byte[bytes];
                    Props[0].SetValue(objekt, o);
                }

                ByteArray bi = new ByteArray(o as byte[]);
                bi.append_float_BE(bapos, (float)value);
                return true;
            }
            catch
            { }

            return false;
        }

    }


    /// <summary>
    /// Reads and writes a uint through the _BE calls and reports uint as its return type.
    /// </summary>
    public class PropertyDescExArrU32BE : PropertyDescExArrFloat
    {
        public PropertyDescExArrU32BE(PropertyDescriptor[] Props, QUADETOR.Structures.QuantityDescriptArrayAttribute atr, int bapos, int index)
            : base(Props, atr, bapos, index)
        { }

        public override object GetValue(object objekt)
        {
            try
            {
                ByteArray bi = new ByteArray(Props[0].GetValue(objekt) as byte[]);
                return bi.read_u32_BE(bapos);
            }
            catch
            { }

            return null;
        }

        public override bool SetValue(object objekt, object value)
        {
            try
            {
                object o = Props[0].GetValue(objekt);
                if (o == null)
                {
                    o = new byte[bytes];
                    Props[0].SetValue(objekt, o);
                }

                ByteArray bi = new ByteArray(o as byte[]);
                // (uint)value unboxes, so only a boxed uint is accepted; any other type ends in
                // false.
                bi.append_u32_BE(bapos, (uint)value);
                return true;
            }
            catch
            { }

            return false;
        }

        public override Type GetReturnType()
        {
            return typeof(uint);
        }
    }


    /// <summary>
    /// Reads and writes a uint through the plain read_u32/append_u32 calls. Naming and allocation
    /// come from the base constructor.
    /// </summary>
    public class PropertyDescExArrU32 : PropertyDescExArrFloat
    {
        public PropertyDescExArrU32(PropertyDescriptor[] Props, QUADETOR.Structures.QuantityDescriptArrayAttribute atr, int bapos, int index)
            : base(Props, atr, bapos, index)
        { }

        public override object GetValue(object objekt)
        {
            try
            {
                ByteArray bi = new ByteArray(Props[0].GetValue(objekt) as byte[]);
                return bi.read_u32(bapos);
            }
            catch
            { }

            return null;
        }

        public override bool SetValue(object objekt, object value)
        {
            try
            {
                object o = Props[0].GetValue(objekt);
                if (o == null)
                {
                    o = new byte[bytes];
                    Props[0].SetValue(objekt, o);
                }

                ByteArray bi = new ByteArray(o as byte[]);
                bi.append_u32(bapos, (uint)value);
                return true;
            }
            catch
            { }

            return false;
        }

        public override Type GetReturnType()
        {
            return typeof(uint);
        }
    }
}
