using System.Reflection;
using QUADETOR.Structures.SMP;

namespace QUADETOR.Types
{
    /// <summary>
    /// Extension forms of conversions the structures call on values.
    /// </summary>
    public static class Ext
    {
        /// <summary>
        /// THD stored in a byte, encoded as the harmonics are (QUADETORConvert.calculateHarm).
        /// </summary>
        public static float calculateTHD(this byte b)
        {
            return QUADETORConvert.calculateHarm(b);
        }

        public static ArcConfigAtrAttribute GetArcAtr(this PropertyInfo prop)
        {
            return PropertyFunctions.GetArcAtr(prop);
        }
    }
}
