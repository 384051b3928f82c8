/*
 * Describes a settings array for an MM block: an Aset pairs a Set with a list of Items. Each Item
 * holds a typed value, a bit position and a reference to a register descriptor, plus a display
 * name whose placeholder tokens are turned into symbols.
 */
using System.Collections.Generic;

namespace QUADETOR.Types.MM
{
    /// <summary>
    /// Массив настроек в описании QUADETOR.Lib
    /// </summary>
    public class Aset
    {
        /// <summary>
        /// Тип значения
        /// </summary>
        public enum Etype
        {
            /// <summary>
            /// Число размерное
            /// </summary>
            floatValue,
            /// <summary>
            /// Двоичный код
            /// </summary>
            binaryValue,
            /// <summary>
            /// Время по стандарту time_t
            /// </summary>
            timeValue
        }
        
        public class Item
        {
            public Etype type;
            public dynamic val;
            public int bit;
            public bool lastbit;
            public QUADETOR.Types.MM.Item setItem;
            /// <summary>
            /// Setting the name replaces the tokens {fi}, {d}, {O} and {1} to {4} with φ, Δ, Ω and
            /// the Roman numerals Ⅰ to Ⅳ, e.g. "U{1}" is stored as "UⅠ"; null or empty stores an
            /// empty string.
            /// </summary>
            public string name
            {
                set
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        _name = "";
                        return;
                    }
                    var s = value;
                    s = s.Replace("{fi}", "φ");
                    s = s.Replace("{d}", "Δ");
                    s = s.Replace("{O}", "Ω");
                    s = s.Replace("{1}", "Ⅰ");
                    s = s.Replace("{2}", "Ⅱ");
                    s = s.Replace("{3}", "Ⅲ");
                    s = s.Replace("{4}", "Ⅳ");
                    _name = s;
                }
                get {
                    return _name;
                }
            }
            /// <summary>
            /// Public backing field; assigning it directly skips the token replacement.
            /// </summary>
            public string _name = "";
            public string unit = "";
            public string group = "";
            /// <summary>
            /// Name with the unit in brackets when a unit is set, e.g. "U" with unit "V" gives "U
            /// [V]".
            /// </summary>
            public string nameD {
                get {
                    if (string.IsNullOrEmpty(unit)) return _name;
                    return _name + " [" + unit + "]";
                }
            }
        }

        public Set set;
        public List<Item> data = new List<Item>();
    }
}
