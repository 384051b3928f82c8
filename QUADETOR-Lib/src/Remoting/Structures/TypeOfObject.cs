/*
 * Carries a type through serialization as its full-name string, since a Type object itself is not
 * serialized here. ObjektType fills that string, and isSameType compares a candidate type against
 * it.
 */
using System;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Typ objektu instance
    /// </summary>
    public class TypeOfObject
    {
        /// <summary>
        /// The argument must be a Type; anything else makes the cast yield null, and the setter
        /// throws.
        /// </summary>
        public TypeOfObject(object ObjectType)
        {
            ObjektType = ObjectType;
        }
        public TypeOfObject()
        {
            
        }

        /// <summary>
        /// Plati pro plugin v pripade, ze je typ nacten a ma je prirazen po deserializaci 
        /// Pri serializaci je potreba provest konverzi na string v teto property a setter ObjectType musi ignorovat,
        /// protoze property je definovan jako readonly,proto je v setteru prace s timto stringem oproti null jedinym smyslem
        /// jeho pouziti
        /// </summary>
        public string PluginTypeStringSerializationOnly { get; set; }

        /// <summary>
        /// Nastaveni odesilaneho typu objetu
        /// </summary>
        [XmlIgnore]
        public object ObjektType {set { PluginTypeStringSerializationOnly = (value as Type).FullName; } }

        /// <summary>
        /// Test typu s objektem
        /// </summary>
        /// <param name="typ"></param>
        /// <returns></returns>
        public bool isSameType(Type typ)
        {
            // Matches by full name only, so identically named types from different assemblies
            // compare as the same.
            if (typ == null) return false;
            if (typ.FullName == PluginTypeStringSerializationOnly) return true;
            return false;
        }
    }

}
