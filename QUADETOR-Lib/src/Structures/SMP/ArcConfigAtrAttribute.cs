/*
 * Attaches a config name, a bit mask, a comparison value and an IfEqual flag to properties.
 * GetByProperty folds the attributes found on a list of properties into one.
 */
using DevExpress.Xpo.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUADETOR.Structures.SMP
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class ArcConfigAtrAttribute : Attribute
    {
        public string cnfg;
        public uint mask;
        public uint cValue;
        public bool IfEqual;

        public ArcConfigAtrAttribute(string cnfg, uint mask)
        {
            this.cnfg = cnfg;
            this.mask = mask;
            // With no value given, cValue equals mask (mask 0x6 gives cValue 0x6), so every masked
            // bit must be set.
            this.cValue = mask;
            IfEqual = true;
        }

        public ArcConfigAtrAttribute(string cnfg, uint mask, uint cValue)
        {
            this.cnfg = cnfg;
            this.mask = mask;
            this.cValue = cValue;
            IfEqual = true;
        }

        public ArcConfigAtrAttribute(string cnfg, uint mask, uint cValue, bool IfEqual)
        {
            this.cnfg = cnfg;
            this.mask = mask;
            this.cValue = cValue;
            this.IfEqual = IfEqual;
        }

        public static ArcConfigAtrAttribute GetByProperty(System.Collections.Generic.List<System.Reflection.PropertyInfo> pr)
        {
            Object[] attrs;
            ArcConfigAtrAttribute ret = null;
            ArcConfigAtrAttribute raa = null;

            foreach (System.Reflection.PropertyInfo p in pr)
            {
                attrs = p.GetCustomAttributes(typeof(ArcConfigAtrAttribute), false);
                // Only the first matching attribute per property is read, even though several are
                // allowed.
                if (attrs.Length != 0 && attrs[0] is ArcConfigAtrAttribute)
                {
                    raa = attrs[0] as ArcConfigAtrAttribute;
                    if (ret == null)
                    {
                        ret = raa;
                    }
                    else
                    {
                        // A later attribute with a name replaces the result; a nameless one ORs
                        // its bits in, e.g. mask 0x1 then 0x4 gives 0x5.
                        if (raa.cnfg != null)
                        {
                            ret = raa;
                        }
                        else
                        {
                            ret.mask |= raa.mask;
                            ret.cValue |= raa.cValue;
                        }
                    }
                }
            }
            // Null when the list is empty or no property carries the attribute.
            return ret;
        }
    }
}
