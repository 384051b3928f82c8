using System;
using QUADETOR.Structures;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// General part of the universal device configuration (group "General").
    /// </summary>
    public class C_UNI_General
    {
        /// <summary>
        /// Report text for the maximum-demand averaging of the configuration: the method (AV_typeP,
        /// 0 Fixed, 1 Floating, 2 Thermal) and the period (AV_IntervalP, in seconds). Each part is
        /// followed by the time it last changed; DateTime.MinValue means it never changed.
        /// </summary>
        public static string GetDemandTxt(byte avgType, int avgInterval, DateTime typeChanged, DateTime intervalChanged)
        {
            string method;
            switch (avgType)
            {
                case 1:
                    method = global::Resources.GlobalTR.Floating;
                    break;
                case 2:
                    method = global::Resources.GlobalTR.Thermal;
                    break;
                default:
                    method = global::Resources.GlobalTR.Fixed;
                    break;
            }

            return global::Resources.GlobalTR.MethodOfMaximumDemand + ": " + method + ChangeTxt(typeChanged)
                + ", " + global::Resources.GlobalTR.Period + ": " + ConfigSummaryString.WindowLengthPToString(avgInterval)
                + ChangeTxt(intervalChanged);
        }

        private static string ChangeTxt(DateTime changed)
        {
            if (changed == DateTime.MinValue)
                return "";
            return " (" + global::Resources.GlobalTR.LastChange + ": " + changed.ToString() + ")";
        }
    }
}
