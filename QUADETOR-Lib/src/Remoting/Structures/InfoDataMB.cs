/*
 * Wraps one InfoData measurement for display. Velicina turns the raw quantity name into a display
 * symbol, GetJednotka picks a unit from the raw name's prefix, and ActValue with FormatValue give
 * the shown number. Equality is by display symbol, and GetValue uses that to find the matching
 * entry in a list. ToString joins symbol and unit, so a raw name FiU1 is shown as φU1[°].
 */
using static QUADETOR.Structures.UniversalConfigs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QUADETOR.Remoting.Structures
{
    public class InfoDataMB
    {
        public InfoData InfoData { get; set; }

        public string Velicina
        {
            get
            {
                if (InfoData == null)
                    return "?";
                // Several raw names can share a symbol: Temp1 and Temp2 both become T, and every
                // UnbFi name becomes φnsI, so such entries are equal under Equals.
                if(InfoData.name=="F")
                    return "f";
                else if (InfoData.name.StartsWith("Temp"))
                    return "T";
                else if (InfoData.name.StartsWith("FiU"))
                    return InfoData.name.Replace("FiU", "φU");
                else if (InfoData.name.StartsWith("FiI"))
                    return InfoData.name.Replace("FiI", "φI");
                else if (InfoData.name.StartsWith("UnbFi"))
                    return "φnsI";
                else
                    return InfoData.name;
            }
        }

        public string Jednotka
        {
            get
            {
                // Passes the raw name, not Velicina, so Temp1 gets its unit from the Temp branch
                // as °C and FiI2 from the FiI branch as °.
                return GetJednotka(InfoData?.name);
            }
        }

        public static string FormatValue(float ActValue)
        {
            // NegativeInfinity is the marker ActValue returns when the value can't be read.
            if (ActValue == float.NegativeInfinity)
                return "---";

            // Fewer decimals as the magnitude grows, in the current culture's format: 1234.4 gives
            // 1234, 123.25 gives 123.3 or 123.2 depending on float rounding, 56.789 gives 56.79
            // and 3.14159 gives 3.142; negative values take the branch of their absolute value.
            if (Math.Abs(ActValue) >= 1000f)
                return ActValue.ToString("#");
            else if (Math.Abs(ActValue) >= 100f)
                return ActValue.ToString("#.0");
            else if (Math.Abs(ActValue) >= 10f)
                return ActValue.ToString("#.00");
            else
                return ActValue.ToString("0.000");
        }


        public static string GetJednotka(string velicina)
        {
            if (velicina == null)
                return "?";

            // Tests run in order and the first matching prefix wins, so longer prefixes must stay
            // ahead of shorter ones: PF1 yields an empty unit before the P branch could give W,
            // THD yields % before the T branch, Inp yields none before I, and Under before U; the
            // φ forms let names already converted by Velicina resolve too.
            if (velicina.StartsWith("UnbU"))
                return "%";
            else if (velicina.StartsWith("UnbI"))
                return "%";
            else if (velicina.StartsWith("UnbFi") || velicina.StartsWith("φnsI"))
                return "°";
            else if (velicina.StartsWith("THD"))
                return "%";
            else if (velicina == "F" || velicina=="f")
                return "Hz";
            else if (velicina.StartsWith("PF"))
                return "";
            else if (velicina.StartsWith("3PF"))
                return "";
            else if (velicina.StartsWith("P"))
                return "W";
            else if (velicina.StartsWith("3P"))
                return "W";
            else if (velicina.StartsWith("Q"))
                return "var";
            else if (velicina.StartsWith("3Q"))
                return "var";
            else if (velicina.StartsWith("S"))
                return "VA";
            else if (velicina.StartsWith("3S"))
                return "VA";
            else if (velicina.StartsWith("D"))
                return "VA";
            else if (velicina.StartsWith("3D"))
                return "VA";
            else if (velicina.StartsWith("cos"))
                return "";
            else if (velicina.StartsWith("3cos"))
                return "";
            else if (velicina.StartsWith("FiU") || velicina.StartsWith("φU"))
                return "°";
            else if (velicina.StartsWith("FiI") || velicina.StartsWith("φI"))
                return "°";
            else if (velicina.StartsWith("Over"))
                return "";
            else if (velicina.StartsWith("Under"))
                return "";
            else if (velicina.StartsWith("Inp"))
                return "";
            else if (velicina.StartsWith("Out"))
                return "";
            else if (velicina.StartsWith("Temp") || velicina.StartsWith("T"))
                return "°C";
            else if (velicina.StartsWith("I"))
                return "A";
            else if (velicina.StartsWith("U"))
                return "V";
            else
                return "?";
        }

        public float ActValue
        {
            get
            {
                try
                {
                    // Any exception while reading or casting, including the NullReferenceException
                    // from a null InfoData, becomes NegativeInfinity, which FormatValue shows as
                    // ---.
                    return (float)InfoData.val;
                }
                catch
                {
                    return float.NegativeInfinity;
                }
            }
        }

        public override string ToString()
        {
            return Velicina + "[" + Jednotka + "]";
        }

        public override bool Equals(object obj)
        {
            InfoDataMB other = obj as InfoDataMB;
            // Compares display symbols only, not values or the wrapped InfoData.
            return other != null && Velicina == other.Velicina;
        }

        public InfoDataMB()
        {
        }

        public InfoDataMB(InfoData data)
        {
            InfoData = data;
        }

        /// <summary>
        /// Returns the first entry whose display symbol equals that of data, or null for a null or
        /// empty list, a null data, or no match.
        /// </summary>
        public static InfoDataMB GetValue(List<InfoDataMB> list, InfoDataMB data)
        {
            if (list == null)
                return null;

            if (list.Count < 1)
                return null;

            if (data == null)
                return null;

            foreach (InfoDataMB d in list)
            {
                if (d.Equals(data))
                {
                    return d;
                }
            }

            return null;
        }
    }
}
