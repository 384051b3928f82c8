/*
 * Describes a measured quantity by display name, unit, group, subgroup, a data type and two flags.
 * It is attached to properties, so the descriptions found along a chain of nested properties can
 * be folded into one with the + operator. That operator's "{}" and "{s}" placeholders let one
 * attribute's text be spliced into another's. The static GetQuantityDescriptAttribute overloads do
 * that folding and then rewrite line-to-line voltage names, and the sortProps overloads order the
 * results by group. Translate and TranslateGroup map built-in English keys to resource texts, but
 * first consult UserTranslate, a dictionary read from settings once when the type is initialized.
 * Instance methods then derive a display name, a unit without its parenthesized note, and a phase
 * together with a phase-free name.
 */
using System.ComponentModel;
using log4net;
using System.Reflection;
using System.Collections.Generic;
using System;
using QUADETOR.Types;

namespace QUADETOR.Structures
{
    /// <summary>
    /// Besides the constructor arguments, only unit, c, DataType and BE can be changed after
    /// construction; group, subgroup and user name are read-only outside this class.
    /// </summary>
    public class QuantityDescriptAttribute : Attribute
    {
        /// <summary>
        /// Static fields initialize in textual order, so this logger already exists when the
        /// UserTranslate initializer calls LoadUserTranslate, which may log; placed below that
        /// field it would still be null there.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(QuantityDescriptAttribute));

        #region static

        /// <summary>
        /// Filled once during type initialization; later changes to the stored setting are not seen
        /// unless the field is reassigned. Translate and TranslateGroup both look here first, so an
        /// entry overrides the built-in text for that exact, case-sensitive key.
        /// </summary>
        public static Dictionary<string, string> UserTranslate
            = LoadUserTranslate();

        /// <summary>
        /// Folds two descriptions, where in the callers' loops a is the sum so far and b the next
        /// attribute found. Order matters because names, groups and units are concatenated with a
        /// first. Either side may be null, which lets those loops start from a null sum.
        /// </summary>
        public static QuantityDescriptAttribute operator +(QuantityDescriptAttribute a, QuantityDescriptAttribute b)
        {
            // With one side null the other is returned as is, not copied, so a single found
            // attribute comes back as the very instance that was looked up.
            if (a == null) return b;
            if (b == null) return a;
            string a_un = a.userName;
            string b_un = b.userName;
            string a_s = a.subgroup;
            string b_s = b.subgroup;
            string unm = null;
            // The first matching rule wins. In b's name, "{}" is replaced by a's name with any
            // "{}" of its own removed, so a "U1" with b "{} max" gives "U1 max". Otherwise a's
            // "{}" takes b's name, otherwise b's "{s}" takes a's subgroup, and otherwise the two
            // names are concatenated a first, with null counting as empty.
            if (b_un != null && b_un.Contains("{}") && !String.IsNullOrEmpty(a_un))
                unm = b_un.Replace("{}", a_un?.Replace("{}", ""));
            else if (a_un != null && a_un.Contains("{}") && !String.IsNullOrEmpty(b_un))
                unm = a_un.Replace("{}", b_un);
            else if (b_un != null && b_un.Contains("{s}") && !String.IsNullOrEmpty(a_s))
            {
                // b "{s} THD" with a's subgroup "L1" gives "L1 THD"; a's own user name is dropped
                // in this branch.
                unm = b_un.Replace("{s}", a_s);
                // a's subgroup is now part of the name, so it is cleared to keep it out of the
                // combined subgroup below.
                a_s = null;
            }
            else
                unm = a_un + b_un;
            // Concatenation treats null as empty, and the result stays null only when both groups
            // are null.
            string grp = (a.group != null || b.group != null) ? a.group + b.group : null;
            string sgrp = null;
            // Two non-empty subgroups are joined with a dot, so "min" and "1" give "min.1"; if
            // only one is set, or one is empty, the other is used as is.
            if (!string.IsNullOrEmpty(a_s) && !string.IsNullOrEmpty(b_s))
                sgrp = a_s + "." + b_s;
            else if (a_s != null || b_s != null)
                sgrp = a_s + b_s;
            // A "{}" left in the subgroup takes a's original user name, even when that name was
            // already spliced into the user name above.
            if (sgrp != null && sgrp.Contains("{}"))
                sgrp = sgrp.Replace("{}", a_un);
            // Units combine like groups: they are concatenated, and the result is null only if
            // both are null.
            string unt = (a.unit != null || b.unit != null) ? a.unit + b.unit : null;
            // c holds only if both sides have it, and DataType comes from b. BE is not passed, so
            // it stays false in the result.
            return new QuantityDescriptAttribute(unm, unt, grp, sgrp, a.c && b.c, b.DataType);
        }

        /// <summary>
        /// Builds the user override table from the string array stored under setting/TranslValue,
        /// each entry written as key;value. It never throws: an exception is logged, and the
        /// entries added up to that point are returned.
        /// </summary>
        public static Dictionary<string, string> LoadUserTranslate()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            try
            {
                string[] TranslateStr_arr = Lib.RegENVIS.Read("setting", "TranslValue", (string[])null);
                // No stored setting yields an empty table, so translation falls back to the
                // built-in texts.
                if (TranslateStr_arr == null) return dict;
                foreach(string s in TranslateStr_arr)
                {
                    // Only the first two parts count, so "Avg;Mean;x" maps "Avg" to "Mean".
                    // Entries without a ';' or with an empty key are skipped, and for a duplicate
                    // key the first entry wins.
                    string[] keyAndValue = s.Split(';');
                    if (keyAndValue.Length > 1 && keyAndValue[0].Length > 0 && !dict.ContainsKey(keyAndValue[0]))
                        dict.Add(keyAndValue[0], keyAndValue[1]);
                }
            }
            catch (Exception exc)
            {
                log.Error(exc);
            }
            return dict;
        }

        /// <summary>
        /// Translates each '/'-separated segment on its own and rejoins them. "Harmonics/avg"
        /// becomes the translated "Harmonics", a '/', and the translated "avg". Null or empty input
        /// is returned unchanged.
        /// </summary>
        public static string TranslateSplit(string str)
        {
            if(String.IsNullOrEmpty(str)) return str;
            string[] str_arr = str.Split('/');
            int I = str_arr.Length;
            // Without a '/', the split has one element and the whole string goes to Translate
            // directly.
            if (I == 1)
                return Translate(str);
            for(int i=0;i<I;i++)
                str_arr[i] = Translate(str_arr[i]);
            return string.Join("/", str_arr);
        }
        /// <summary>
        /// Maps a whole, case-sensitive key to display text: a user override if one exists, else
        /// the matching Resources.GlobalTR text. Any other string comes back unchanged, so
        /// untranslated names still display. Because keys match only as a whole, "Record Time/avg"
        /// must go through TranslateSplit.
        /// </summary>
        public static string Translate(string str)
        {
            if (String.IsNullOrEmpty(str)) return str;
            string userStr;
            // User overrides win over the built-in mapping below, and also cover keys the switch
            // does not know.
            if (UserTranslate.TryGetValue(str, out userStr))
                return userStr;
            switch (str)
            {
                case "record time":
                case "Record Time":
                case "Record time":
                    str = Resources.GlobalTR.RecordTime; break;
                case "Clear Time":
                case "Clear time":
                    str = Resources.GlobalTR.ClearTime; break;
                case "Reset Times":
                    str = Resources.GlobalTR.ResetTimes; break;
                case "Harmonics":
                    str = Resources.GlobalTR.Harmonics; break;
                case "Sharm9":
                    str = Resources.GlobalTR.Supraharmonics + " 2-9kHz"; break;
                case "Time":
                    str = Resources.GlobalTR.Time; break;
                case "time":
                    str = Resources.GlobalTR.Time; break;
                case "avg":
                    str = Resources.GlobalTR.Avg; break;
                case "min":
                    str = Resources.GlobalTR.Min; break;
                case "max":
                    str = Resources.GlobalTR.Max; break;
                case "Overflow":
                    str = Resources.GlobalTR.Overflow; break;
                case "Underflow":
                    str = Resources.GlobalTR.Underflow; break;
                case "Fund. Harmonic":
                    str = Resources.GlobalTR.FundHarmonic; break;
                case "Other":
                    str = Resources.GlobalTR.Other; break;
                case "Description":
                    str = Resources.GlobalTR.Description; break;
                case "Start Time":
                case "Start time":
                    str = Resources.GlobalTR.StartTime; break;
                case "End Time":
                case "End time":
                    str = Resources.GlobalTR.EndTime; break;
                case "Duration":
                    str = Resources.GlobalTR.Duration; break;
                case "Extreme":
                    str = Resources.GlobalTR.Extreme; break;
                case "Phase":
                    str = Resources.GlobalTR.Phase; break;
                case "Type":
                case "type":
                    str = Resources.GlobalTR.Type; break;
                case "Per Phase":
                    str = Resources.GlobalTR.PerPhase; break;
                case "Inductive":
                    str = Resources.GlobalTR.Inductive; break;
                case "Capacitive":
                    str = Resources.GlobalTR.Capacitive; break;
                case "Per Tariff(3phase)":
                    str = Resources.GlobalTR.PerTariff3Phase; break;
                case "set1.":
                    // The set number is passed to string.Format with the Set0 text as the format,
                    // so that resource decides where the number appears.
                    str = string.Format(Resources.GlobalTR.Set0,1) ; break;
                case "set2.":
                    str = string.Format(Resources.GlobalTR.Set0, 2); break;
                case "set3.":
                    str = string.Format(Resources.GlobalTR.Set0, 3); break;
                case "set4.":
                    str = string.Format(Resources.GlobalTR.Set0, 4); break;
                case "set5.":
                    str = string.Format(Resources.GlobalTR.Set0, 5); break;
                case "set6.":
                    str = string.Format(Resources.GlobalTR.Set0, 6); break;
                case "Time of event":
                    str = Resources.GlobalTR.TimeOfEvent; break;
                case "Out of limits":
                    str = Resources.GlobalTR.OutOfLimits; break;
                case "ReadError":
                    str = Resources.GlobalTR.ReadError; break;
                case "RelayState":
                    str = Resources.GlobalTR.RelayState; break;
                case "Temp":
                    str = Resources.GlobalTR.Temp; break;
                case "Error status":
                    str = Resources.GlobalTR.ErrorStatus; break;
                case "NonConfigured":
                    str = Resources.GlobalTR.NotConfigured; break;
                case "EEPROM Restored":
                    str = Resources.GlobalTR.EEPROMRestored; break;
                case "Frequency":
                    str = Resources.GlobalTR.Frequency; break;
                case "Power":
                    str = Resources.GlobalTR.Power; break;
                case "Power-":
                    str = Resources.GlobalTR.Power+"-"; break;
                case "Unbalance":
                    str = Resources.GlobalTR.Unbalance; break;
                case "Source":
                    str = Resources.GlobalTR.Source; break;
                case "PmaxMonth":
                    str = Resources.GlobalTR.PmaxMonth; break;
                case "Import":
                    str = Resources.GlobalTR.Import; break;
                case "Export":
                    str = Resources.GlobalTR.Export; break;
                case "Symmetrical Components":
                    str = Resources.GlobalTR.SymmetricalComponents; break;
                case "Zero":
                    str = Resources.GlobalTR.Zero; break;
                case "Positive":
                    str = Resources.GlobalTR.Positive; break;
                case "Negative":
                    str = Resources.GlobalTR.Negative; break;
                case "Output State":
                    str = Resources.GlobalTR.OutputState; break;
                case "Samples per Period":
                    str = Resources.GlobalTR.SamplesPerPeriod; break;
                case "Sample Rate":
                    str = Resources.GlobalTR.SampleRate; break;
                case "Temperature":
                    str = Resources.GlobalTR.Temperature; break;
                case "Battery":
                    str = Resources.GlobalTR.Battery; break;
                case "Flicker":
                    str = Resources.GlobalTR.Flicker; break;
                case "Deviation":
                    str = Resources.GlobalTR.Deviation; break;
                case "Phase 1":
                    str = string.Format(Resources.GlobalTR.Phase0, 1); break;
                case "Phase 2":
                    str = string.Format(Resources.GlobalTR.Phase0, 2); break;
                case "Phase 3":
                    str =string.Format(Resources.GlobalTR.Phase0, 3); break;
                case "Phase 4":
                    str =string.Format(Resources.GlobalTR.Phase0, 4); break;
                case "DI":
                    str = Resources.GlobalTR.DigitalInputs; break;
                case "PC":
                    str = Resources.GlobalTR.PulseCounters; break;
                case "FC":
                    str = Resources.GlobalTR.FrequencyCounters; break;
                case "AI":
                    str = Resources.GlobalTR.AnalogInputs; break;
                case "DO":
                    str = Resources.GlobalTR.DigitalOutputs; break;
                case "RO":
                    str = Resources.GlobalTR.RelayOutputs; break;
                case "PO":
                    str = Resources.GlobalTR.PulseOutputs; break;
                case "AO":
                    str = Resources.GlobalTR.AnalogOutputs; break;
                case "HM":
                    str = Resources.GlobalTR.HourMeters; break;
                case "AS":
                    str = Resources.GlobalTR.AlarmSignals; break;
                case "Inputs":
                    str = Resources.GlobalTR.Inputs; break;
                case "Outputs":
                    str = Resources.GlobalTR.Outputs; break;
                case "Flags (All)":
                case "Flags":
                    // Both "Flags" and "Flags (All)" yield the flags text followed by the
                    // translated "All" in parentheses.
                    str = Resources.GlobalTR.Flags + " ("+Resources.GlobalTR.All+")"; break;
                // Here "Flow" shares the ADC (All) text; TranslateGroup maps "Flow" to the ADC
                // clipping text instead.
                case "ADC (All)": case "Flow":
                    str = Resources.GlobalTR.ADCAll; break;
                case "Flagging":
                    str = Resources.GlobalTR.Flagging; break;
                case "ADC Clipping":
                    str = Resources.GlobalTR.ADCClipping; break;
                case "ADC Zeroing":
                    str = Resources.GlobalTR.ADCZeroing; break;
                case "Overcurrent":
                    str = Resources.GlobalTR.Overcurrent; break;
                case "General":
                    str = Resources.GlobalTR.General; break;
                case "Measurement":
                    str = Resources.GlobalTR.Measurement; break;
                case "Relative":
                    str = Resources.GlobalTR.RelativeQuantities; break;
                // Unknown keys return at once, untranslated.
                default:return str;
            }
            return str;
         }
        /// <summary>
        /// Group counterpart of TranslateSplit: each '/'-separated segment goes through
        /// TranslateGroup.
        /// </summary>
        public static string TranslateGroupSplit(string str)
        {
            if (String.IsNullOrEmpty(str)) return str;
            string[] str_arr = str.Split('/');
            int I = str_arr.Length;
            if (I == 1)
                return TranslateGroup(str);
            for (int i = 0; i < I; i++)
                str_arr[i] = TranslateGroup(str_arr[i]);
            return string.Join("/", str_arr);
        }
        /// <summary>
        /// Same lookup order as Translate but with a key set for group names. It adds abbreviations
        /// such as "U", "I", "P", "PF", "f" and "Cos" plus "Slow transients". It lacks "Reset
        /// Times", "Flags", "ADC (All)", "Flagging", "ADC Clipping" and "ADC Zeroing", which
        /// therefore come back unchanged from here.
        /// </summary>
        public static string TranslateGroup(string str)
        {
            if (String.IsNullOrEmpty(str)) return str;
            string userStr;
            if (UserTranslate.TryGetValue(str, out userStr))
                return userStr;
            switch (str)
            {
                case "record time":
                case "Record Time":
                case "Record time":
                    str = Resources.GlobalTR.RecordTime; break;
                case "Clear Time":
                case "Clear time":
                    str = Resources.GlobalTR.ClearTime; break;
                case "Harmonics":
                    str = Resources.GlobalTR.Harmonics; break;
                case "Sharm9":
                    str = Resources.GlobalTR.Supraharmonics + " 2-9kHz"; break;
                case "Time":
                    str = Resources.GlobalTR.Time; break;
                case "time":
                    str = Resources.GlobalTR.Time; break;
                case "avg":
                    str = Resources.GlobalTR.Avg; break;
                case "min":
                    str = Resources.GlobalTR.Min; break;
                case "max":
                    str = Resources.GlobalTR.Max; break;
                case "Overflow":
                    str = Resources.GlobalTR.Overflow; break;
                case "Underflow":
                    str = Resources.GlobalTR.Underflow; break;
                case "Fund. Harmonic":
                    str = Resources.GlobalTR.FundHarmonic; break;
                case "Other":
                    str = Resources.GlobalTR.Other; break;
                case "Description":
                    str = Resources.GlobalTR.Description; break;
                case "Start Time":
                case "Start time":
                    str = Resources.GlobalTR.StartTime; break;
                case "End Time":
                case "End time":
                    str = Resources.GlobalTR.EndTime; break;
                case "Duration":
                    str = Resources.GlobalTR.Duration; break;
                case "Extreme":
                    str = Resources.GlobalTR.Extreme; break;
                case "Phase":
                    str = Resources.GlobalTR.Phase; break;
                case "Type":
                case "type":
                    str = Resources.GlobalTR.Type; break;
                case "Per Phase":
                    str = Resources.GlobalTR.PerPhase; break;
                case "Inductive":
                    str = Resources.GlobalTR.Inductive; break;
                case "Capacitive":
                    str = Resources.GlobalTR.Capacitive; break;
                case "Per Tariff(3phase)":
                    str = Resources.GlobalTR.PerTariff3Phase; break;
                case "set1.":
                    str = string.Format(Resources.GlobalTR.Set0, 1); break;
                case "set2.":
                    str = string.Format(Resources.GlobalTR.Set0, 2); break;
                case "set3.":
                    str = string.Format(Resources.GlobalTR.Set0, 3); break;
                case "set4.":
                    str = string.Format(Resources.GlobalTR.Set0, 4); break;
                case "set5.":
                    str = string.Format(Resources.GlobalTR.Set0, 5); break;
                case "set6.":
                    str = string.Format(Resources.GlobalTR.Set0, 6); break;
                case "Time of event":
                    str = Resources.GlobalTR.TimeOfEvent; break;
                case "Out of limits":
                    str = Resources.GlobalTR.OutOfLimits; break;
                case "ReadError":
                    str = Resources.GlobalTR.ReadError; break;
                case "RelayState":
                    str = Resources.GlobalTR.RelayState; break;
                case "Temp":
                    str = Resources.GlobalTR.Temp; break;
                case "Error status":
                    str = Resources.GlobalTR.ErrorStatus; break;
                case "NonConfigured":
                    str = Resources.GlobalTR.NotConfigured; break;
                case "EEPROM Restored":
                    str = Resources.GlobalTR.EEPROMRestored; break;
                case "Frequency":
                    str = Resources.GlobalTR.Frequency; break;
                case "Power":
                    str = Resources.GlobalTR.Power; break;
                case "Power-":
                    str = Resources.GlobalTR.Power + "-"; break;
                case "Unbalance":
                    str = Resources.GlobalTR.Unbalance; break;
                case "Source":
                    str = Resources.GlobalTR.Source; break;
                case "PmaxMonth":
                    str = Resources.GlobalTR.PmaxMonth; break;
                case "Import":
                    str = Resources.GlobalTR.Import; break;
                case "Export":
                    str = Resources.GlobalTR.Export; break;
                case "Symmetrical Components":
                    str = Resources.GlobalTR.SymmetricalComponents; break;
                case "Zero":
                    str = Resources.GlobalTR.Zero; break;
                case "Positive":
                    str = Resources.GlobalTR.Positive; break;
                case "Negative":
                    str = Resources.GlobalTR.Negative; break;
                case "Output State":
                    str = Resources.GlobalTR.OutputState; break;
                case "Samples per Period":
                    str = Resources.GlobalTR.SamplesPerPeriod; break;
                case "Sample Rate":
                    str = Resources.GlobalTR.SampleRate; break;
                case "Temperature":
                    str = Resources.GlobalTR.Temperature; break;
                case "Battery":
                    str = Resources.GlobalTR.Battery; break;
                case "Flicker":
                    str = Resources.GlobalTR.Flicker; break;
                case "Deviation":
                    str = Resources.GlobalTR.Deviation; break;
                case "Phase 1":
                    str = string.Format(Resources.GlobalTR.Phase0, 1); break;
                case "Phase 2":
                    str = string.Format(Resources.GlobalTR.Phase0, 2); break;
                case "Phase 3":
                    str = string.Format(Resources.GlobalTR.Phase0, 3); break;
                case "Phase 4":
                    str = string.Format(Resources.GlobalTR.Phase0, 4); break;
                case "DI":
                    str = Resources.GlobalTR.DigitalInputs; break;
                case "PC":
                    str = Resources.GlobalTR.PulseCounters; break;
                case "FC":
                    str = Resources.GlobalTR.FrequencyCounters; break;
                case "AI":
                    str = Resources.GlobalTR.AnalogInputs; break;
                case "DO":
                    str = Resources.GlobalTR.DigitalOutputs; break;
                case "RO":
                    str = Resources.GlobalTR.RelayOutputs; break;
                case "PO":
                    str = Resources.GlobalTR.PulseOutputs; break;
                case "AO":
                    str = Resources.GlobalTR.AnalogOutputs; break;
                case "HM":
                    str = Resources.GlobalTR.HourMeters; break;
                case "AS":
                    str = Resources.GlobalTR.AlarmSignals; break;
                case "Flow":
                    str = Resources.GlobalTR.ADCClipping; break;
                case "Inputs":
                    str = Resources.GlobalTR.Inputs; break;
                case "Outputs":
                    str = Resources.GlobalTR.Outputs; break;
                // These short group keys are translated only here; Translate returns "U" or "PF"
                // unchanged.
                case "U":
                    str = Resources.GlobalTR.Voltage; break;
                case "I":
                    str = Resources.GlobalTR.Current_EL; break;
                case "P":
                    str = Resources.GlobalTR.ActivePower; break;
                case "Q":
                    str = Resources.GlobalTR.ReactivePower; break;
                case "S":
                    str = Resources.GlobalTR.ApparentPower; break;
                case "PF":
                    str = Resources.GlobalTR.PowerFactor; break;
                case "D":
                    str = Resources.GlobalTR.DistortionPower; break;
                case "f":
                    str = Resources.GlobalTR.Frequency; break;
                case "Cos":
                    str = Resources.GlobalTR.Cosinus_Phi; break;
                case "Slow transients":
                    str = Resources.GlobalTR.SlowTransients; break;
                case "Overcurrent":
                    str = Resources.GlobalTR.Overcurrent; break;
                case "Relative":
                    str = Resources.GlobalTR.RelativeQuantities; break;
                case "General":
                    str = Resources.GlobalTR.General; break;
                case "Measurement":
                    str = Resources.GlobalTR.Measurement; break;
                default:return str;
            }
            return str;
        }
        

        /// <summary>
        /// Folds the attributes found on the descriptors in property.Props, in that order, with the
        /// + operator, skipping descriptors without one. ConvertULL is then applied to the sum.
        /// Returns null when no descriptor carries the attribute.
        /// </summary>
        public static QuantityDescriptAttribute GetQuantityDescriptAttribute(PropertyDescEx property)
        {
            QuantityDescriptAttribute qa_sum = null, qa_next = null;
            foreach (PropertyDescriptor prop in property.Props)
            {
                qa_next = prop.Attributes[typeof(QuantityDescriptAttribute)] as QuantityDescriptAttribute;
                if (qa_next != null)
                    qa_sum += qa_next;
            }
            // Applied to the finished sum only, so the "ULLx" form is recognized after all parts
            // are joined.
            ConvertULL(ref qa_sum);
            return qa_sum;
        }

        /// <summary>
        /// Follows a dotted property path from typ. For "A.B", property A is looked up on typ and
        /// its attribute added, then B is looked up on A's property type. str must not be null.
        /// </summary>
        public static QuantityDescriptAttribute GetQuantityDescriptAttribute(Type typ, string str)
        {
            QuantityDescriptAttribute qa_sum = null, qa_next = null;
            Type t = typ;
            foreach (string s in str.Split('.'))
            {
                PropertyInfo pi = t.GetProperty(s);
                // A segment that GetProperty does not find on the current type ends the walk and
                // returns the sum so far, without the ConvertULL step applied at the end.
                if (pi == null) return qa_sum;
                qa_next = Types.PropertyFunctions.GetQuantAtr(pi);
                if (qa_next != null)
                    qa_sum += qa_next;
                // The next segment is looked up on this property's declared type.
                t = pi.PropertyType;
            }
            ConvertULL(ref qa_sum);
            return qa_sum;
        }
        /// <summary>
        /// Same folding as the descriptor overload, over an already resolved list of properties in
        /// list order.
        /// </summary>
        public static QuantityDescriptAttribute GetQuantityDescriptAttribute(List<PropertyInfo> property)
        {
            QuantityDescriptAttribute qa_sum = null, qa_next = null;
            foreach (PropertyInfo prop in property)
            {
                qa_next = Types.PropertyFunctions.GetQuantAtr(prop);
                if (qa_next != null)
                    qa_sum += qa_next;
            }
            ConvertULL(ref qa_sum);
            return qa_sum;
        }

        /// <summary>
        /// Rewrites a summed voltage name in group "U" of the form ULLx into a phase pair. "ULL1"
        /// becomes "U12", "ULL2" becomes "U23" and "ULL3" becomes "U31". Any other fourth character
        /// leaves just "U" plus that character, so "ULLN" gives "UN".
        /// </summary>
        private static void ConvertULL(ref QuantityDescriptAttribute atr)
        {
            if (atr == null) return;
            if (atr._group == "U" && atr._userName.StartsWith("ULL") && atr._userName.Length == 4)
            {
                // The sum may be the very instance a lookup returned, since the + operator returns
                // a lone operand as is. A new instance is therefore built before the name changes,
                // leaving that one untouched; BE is not carried into it.
                atr = new QuantityDescriptAttribute(atr._userName, atr._unit, atr._group, atr._subgroup, atr.c, atr.DataType);
                string uname = atr._userName.Replace("LL", "");
                if (uname.Length > 1)
                {
                    // After "LL" is removed the name is two characters long, and the phase digit
                    // at index 1 picks the second phase of the pair.
                    switch (uname[1])
                    {
                        case '1': uname += "2"; break;
                        case '2': uname += "3"; break;
                        case '3': uname += "1"; break;
                    }
                }
                atr._userName = uname;
            }
        }

        public static List<List<PropertyInfo>> sortProps(List<List<PropertyInfo>> props, string[] order)
        {
            if (props == null) return null;
            List<List<PropertyInfo>> retProp = new List<List<PropertyInfo>>();
            int Count = props.Count;
            string[] groups = new string[Count];
            bool[] ulln_sums = new bool[Count];
            QuantityDescriptAttribute qa;
            for (int ik = 0; ik < props.Count; ik++)
            {
                qa = GetQuantityDescriptAttribute(props[ik]);
                // Dropped from the result: any entry named "ULLN", and entries whose name starts
                // with '3' or '∑' and whose subgroup contains "min" or "max", such as "3U" in
                // "max". A true flag marks an entry as excluded or already placed.
                if (qa.userName == "ULLN" || (((qa.userName.IndexOf('3') == 0) || (qa.userName.IndexOf('∑') == 0)) && qa.subgroup != null && (qa.subgroup.Contains("min") || qa.subgroup.Contains("max"))))
                    ulln_sums[ik] = true;
                else
                {
                    // Excluded entries keep a null group, so a null may also enter the order list;
                    // kept entries whose group is null are then placed where that null falls.
                    groups[ik] = qa.group;
                    ulln_sums[ik] = false;
                }
            }
            // Starts from the caller's order and appends each group not already present, in
            // first-seen order, so every group of the input appears in the list.
            List<string> orderl = new List<string>(order);
            foreach (string s in groups)
            {
                bool add = true;
                foreach (string ss in orderl)
                    if (ss == s)
                    {
                        add = false;
                        break;
                    }
                if (add)
                    orderl.Add(s);
            }
            // Emits entries group by group; setting the flag keeps an entry from being emitted
            // twice when a group name repeats in the order list.
            foreach (string gr in orderl)
                for (int i = 0; i < Count; i++)
                    if (!ulln_sums[i] && groups[i] == gr)
                    {
                        retProp.Add(props[i]);
                        ulln_sums[i] = true;
                    }
            for (int i = 0; i < Count; i++)
                if (!ulln_sums[i] && groups[i] != null)
                    retProp.Add(props[i]);
            return retProp;
        }

        /// <summary>
        /// Same ordering and exclusions as the list-of-chains overload, but reads each entry's
        /// stored QuantityAtribute instead of folding its properties again.
        /// </summary>
        public static List<PropertyDescEx> sortProps(List<PropertyDescEx> props, string[] order)
        {
            if (props == null) return null;
            List<PropertyDescEx> retProp = new List<PropertyDescEx>();
            int Count = props.Count;
            string[] groups = new string[Count];
            bool[] ulln_sums = new bool[Count];
            QuantityDescriptAttribute qa;
            for (int ik = 0; ik < props.Count; ik++)
            {
                qa = props[ik].QuantityAtribute;
                if (qa.userName == "ULLN" || (((qa.userName.IndexOf('3') == 0) || (qa.userName.IndexOf('∑') == 0)) && qa.subgroup != null && (qa.subgroup.Contains("min") || qa.subgroup.Contains("max"))))
                    ulln_sums[ik] = true;
                else
                {
                    groups[ik] = qa.group;
                    ulln_sums[ik] = false;
                }
            }
            List<string> orderl = new List<string>(order);
            foreach (string s in groups)
            {
                bool add = true;
                foreach (string ss in orderl)
                    if (ss == s)
                    {
                        add = false;
                        break;
                    }
                if (add)
                    orderl.Add(s);
            }
            foreach (string gr in orderl)
                for (int i = 0; i < Count; i++)
                    if (!ulln_sums[i] && groups[i] == gr)
                    {
                        retProp.Add(props[i]);
                        ulln_sums[i] = true;
                    }
            for (int i = 0; i < Count; i++)
                if (!ulln_sums[i] && groups[i] != null)
                    retProp.Add(props[i]);
            return retProp;
        }

        #endregion

        #region member

        /// <summary>
        /// Combined with &amp;&amp; by the + operator, so a folded description has it only if every
        /// folded part did.
        /// </summary>
        public bool c = false;

        #region group
        private string _group = null;
        private string _subgroup = null;
        private string _userName = null;
        private string _unit = null;

        public string group
        {
            get { return _group; }
        }
        public  string subgroup
        {
            get { return _subgroup; }
        }
        public string userName
        {
            get { return _userName; }
        }
        public string unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        #endregion

        /// <summary>
        /// Taken from the right operand by the + operator.
        /// </summary>
        public DataTypeEnum DataType;
        /// <summary>
        /// Set only by the constructor that takes it as the last argument. The + operator and
        /// ConvertULL do not carry it over, while Clone does.
        /// </summary>
        public bool BE = false;

        /// <summary>
        /// Every constructor ends in the six-argument one. Unless given, c is false and DataType is
        /// DataTypeEnum.Value, and the parameterless form leaves all texts null.
        /// </summary>
        public QuantityDescriptAttribute()
            : this(null, null)
        {}
        public QuantityDescriptAttribute(string userName)
            : this(userName, null)
        {}
        public QuantityDescriptAttribute(string userName, string unit)
            : this(userName, unit, null, null, false, DataTypeEnum.Value)
        {}
        public QuantityDescriptAttribute(string userName, string unit, string group)
            : this(userName, unit, group, null, false, DataTypeEnum.Value)
        { }
        public QuantityDescriptAttribute(string userName, string unit, string group, string subgroup)
            : this(userName, unit, group, subgroup, false, DataTypeEnum.Value)
        { }
        public QuantityDescriptAttribute(string userName, string unit, string group, string subgroup, bool c)
            : this(userName, unit, group, subgroup, c, DataTypeEnum.Value)
        {}
        public QuantityDescriptAttribute(string userName, string unit, string group, string subgroup, DataTypeEnum DataType)
            : this(userName, unit, group, subgroup, false, DataType) { }
        public QuantityDescriptAttribute(string userName, string unit, string group, string subgroup, bool c, DataTypeEnum DataType)
        {
            _userName = userName;
            _unit = unit;
            _group = group;
            _subgroup = subgroup;
            this.c = c;
            this.DataType = DataType;
        }

        /// <summary>
        /// Same as the six-argument constructor with c false, then sets BE.
        /// </summary>
        public QuantityDescriptAttribute(string userName, string unit, string group, string subgroup, DataTypeEnum DataType, bool BE)
            : this(userName, unit, group, subgroup, false, DataType)
        { this.BE = BE; }

        /// <summary>
        /// Returns the unit with its first parenthesized part removed, parentheses included.
        /// "kW(avg)" gives "kW", and "V (rms)" gives "V " with the space kept. A null unit gives
        /// null.
        /// </summary>
        public string GetUnitStr()
        {
            string s = unit;
            if (s == null)
                return null;
            int openParen = s.IndexOf('(');
            int closeParen = s.IndexOf(')');
            // Only the first '(' and the first ')' are used; if that ')' comes before the '(' or
            // either is missing, the unit is returned whole.
            if (openParen >= 0 && closeParen > openParen)
                s = s.Remove(openParen, closeParen - openParen + 1);
            return s;
        }
        /// <summary>
        /// Shallow copy made by MemberwiseClone, so unlike the + operator it keeps BE.
        /// </summary>
        public QuantityDescriptAttribute Clone()
        {
            return this.MemberwiseClone() as QuantityDescriptAttribute;
        }

        /// <summary>
        /// Builds the display name from the group's feeder prefix, the translated subgroup and the
        /// translated user name. One of three forms is chosen, tested in the order below.
        /// </summary>
        public string GetUserName()
        {
            string userName = this.userName, group = this.group, subgroup = this.subgroup;
            // Null unless the group starts with an 'F' feeder tag; a null prefix adds nothing to
            // the concatenations below.
            string Feeder = GetFeeder(group);
            // No subgroup and a group such as "T2/..." gives "T2." plus the translated name.
            // GetFeeder returns null for a group starting with 'T', so no feeder prefix appears in
            // this form.
            if (subgroup == null && group != null && group.Length > 2 && group[0] == 'T' && group[2] == '/')
                return Feeder + "T" + group[1]  + "." + Translate(userName);
            // For these subgroups and groups the translated user name stands alone, after any
            // feeder prefix.
            if (subgroup == null || subgroup=="" || subgroup == "status" || subgroup == "Ih" || subgroup == "Uh" || group == "Flicker"
                 || group=="Inputs" || group=="Outputs" || group.StartsWith("Slow transients")
                )
                return Feeder + Translate(userName);
            int ln = userName.Length;
            // The dot between subgroup and name is left out when the name has at least three
            // characters and either ends in a digit from 1 to 8 followed by "fh" or contains a
            // comma. With subgroup "max", "U1" gives the translated max, a dot and "U1", while
            // "3fh" is appended with no dot.
            string strS = ln >= 3 && (userName[ln - 3] >= '1' && userName[ln - 3] <= '8' && userName[ln - 2] == 'f' && userName[ln - 1] == 'h' || userName.Contains(",")) ? "" : ".";
            return Feeder + Translate(subgroup) + strS + Translate(userName);
        }

        /// <summary>
        /// Extracts a feeder prefix from a group: "F12/U" gives "F12.", and a group without '/' is
        /// kept whole, so "F3" gives "F3.". Returns null for fewer than two characters, a first
        /// character other than 'F', or any character outside '.' to '9' before the first '/', so
        /// "Flicker" gives null.
        /// </summary>
        private string GetFeeder(string str)
        {
            if (str == null) return null;
            int ii = str.Length;
            if (ii < 2 || str[0] != 'F')return null;
            int i = 1;
            char c;
            for (; i < ii; i++)
            {
                c = str[i];
                // The range '.' to '9' covers '.', '/' and the digits, so a '/' passes this check
                // and reaches the break below.
                if (c < '.' || c > '9') return null;
                if (c == '/') break;
            }
            // Cuts the group at the first '/' when one was found.
            if (i != ii) str = str.Remove(i);
            return str + ".";
        }

        /// <summary>
        /// Works out which phase a description refers to and returns it. Name is set to
        /// group/subgroup/userName with the phase marker removed or replaced by "LL", so
        /// descriptions that differ only in phase share a Name. The subgroup is examined first, and
        /// the user name only when the subgroup gives no phase.
        /// </summary>
        public EPhase GetPhase(out string Name)
        {
            EPhase ph = EPhase.NDF;
            string group = this.group, subgroup = this.subgroup, userName = this.userName;
            if (group != null)
            {
                // These whole-group cases return early with the texts unchanged: symmetrical
                // components and "f" count as three-phase.
                if (group == "Symmetrical Components" || group == "f")
                {
                    Name = group + "/" + subgroup + "/" + userName;
                    return EPhase.P3P;
                }
                // Inputs and outputs carry no phase.
                if (group.StartsWith("Inputs") || group.StartsWith("Outputs"))
                {
                    Name = group + "/" + subgroup + "/" + userName;
                    return EPhase.NDF;
                }
            }
            if (subgroup != null)
            {
                // Rules are tried in order, so a subgroup starting with '3' counts as three-phase
                // even if it ends in "12". Otherwise a trailing "12", "23" or "31" becomes "LL",
                // so "max12" gives "maxLL" and PLL12.
                if (subgroup.StartsWith("3"))
                {
                    subgroup = subgroup.Remove(0, 1);
                    ph =  EPhase.P3P;
                }
                else if (subgroup.EndsWith("12"))
                {
                    subgroup = subgroup.Remove(subgroup.Length - 2) + "LL";
                    ph = EPhase.PLL12;
                }
                else if (subgroup.EndsWith("23"))
                {
                    subgroup = subgroup.Remove(subgroup.Length - 2) + "LL";
                    ph = EPhase.PLL23;
                }
                else if (subgroup.EndsWith("31"))
                {
                    subgroup = subgroup.Remove(subgroup.Length - 2) + "LL";
                    ph = EPhase.PLL31;
                }
                else if (subgroup.Length > 1)
                {
                    // On subgroups longer than one character, the last character gives a single
                    // phase if it is a digit from 1 to 9 or 'N': "min1" gives "min" and P1. Any
                    // other last character leaves the phase undefined and the subgroup unchanged.
                    switch (subgroup[subgroup.Length - 1])
                    {
                        case '1': ph = EPhase.P1; break;
                        case '2': ph = EPhase.P2; break;
                        case '3': ph = EPhase.P3; break;
                        case '4': ph = EPhase.P4; break;
                        case '5': ph = EPhase.P5; break;
                        case '6': ph = EPhase.P6; break;
                        case '7': ph = EPhase.P7; break;
                        case '8': ph = EPhase.P8; break;
                        case '9': ph = EPhase.P9; break;
                        case 'N': ph = EPhase.PN; break;
                    }
                    if (ph != EPhase.NDF)
                        subgroup = subgroup.Remove(subgroup.Length - 1);
                }
            }
            // The user name is decoded only when the subgroup gave no phase.
            if (ph == EPhase.NDF)
            {
                // These exact names are checked before the general leading '3' rule. "3fh" becomes
                // "fh" with P3 rather than three-phase, and "31fh" becomes "LLfh" with PLL31.
                if (userName == "3fh")
                {
                    userName = userName.Remove(0,1);
                    ph = EPhase.P3;
                }
                else if (userName == "31fh")
                {
                    userName = userName.Replace("31", "LL");
                    ph = EPhase.PLL31;
                }
                else if (userName.StartsWith("3"))
                {
                    // Any other name starting with '3' is three-phase, so "3P" becomes "P".
                    userName = userName.Remove(0, 1);
                    ph = EPhase.P3P;
                }
                else
                {
                    int numIndex;
                    // The number FindFirstNum reports, together with its position, picks the
                    // phase. For pairs the digits are cut out and "LL" is appended at the end, so
                    // if it reports "12" at index 1 of "U12" the name becomes "ULL". Unlisted
                    // numbers, or no number, leave the phase undefined.
                    string num = QUADETORConvert.FindFirstNum(userName, out numIndex);
                    if (numIndex >= 0)
                    {
                        switch (num)
                        {
                            case "12": userName = userName.Remove(numIndex, num.Length) + "LL"; ph = EPhase.PLL12; break;
                            case "23": userName = userName.Remove(numIndex, num.Length) + "LL"; ph = EPhase.PLL23; break;
                            case "31": userName = userName.Remove(numIndex, num.Length) + "LL"; ph = EPhase.PLL31; break;
                            case "1": userName = userName.Remove(numIndex, num.Length); ph = EPhase.P1; break;
                            case "2": userName = userName.Remove(numIndex, num.Length); ph = EPhase.P2; break;
                            case "3": userName = userName.Remove(numIndex, num.Length); ph = EPhase.P3; break;
                            case "4": userName = userName.Remove(numIndex, num.Length); ph = EPhase.P4; break;
                            case "5": userName = userName.Remove(numIndex, num.Length); ph = EPhase.P5; break;
                            case "6": userName = userName.Remove(numIndex, num.Length); ph = EPhase.P6; break;
                            case "7": userName = userName.Remove(numIndex, num.Length); ph = EPhase.P7; break;
                            case "8": userName = userName.Remove(numIndex, num.Length); ph = EPhase.P8; break;
                            case "9": userName = userName.Remove(numIndex, num.Length); ph = EPhase.P9; break;
                        }
                    }
                    if (ph == EPhase.NDF)
                    {
                        // Suffix rules apply to names that still have no phase. "VN" is tested
                        // before "N" because it also ends in 'N': "UVN" stays whole as
                        // three-phase, while "UN" becomes "U" with PN. "Nc" and "PEc" lose their
                        // suffix in the same way as "N" and "PE".
                        if (userName.EndsWith("VN"))
                        {
                            ph = EPhase.P3P;
                        }
                        else if (userName.EndsWith("N"))
                        {
                            userName = userName.Remove(userName.Length - 1);
                            ph = EPhase.PN;
                        }
                        else if (userName.EndsWith("Nc"))
                        {
                            userName = userName.Remove(userName.Length - 2);
                            ph = EPhase.PN;
                        }
                        else if (userName.EndsWith("PE"))
                        {
                            userName = userName.Remove(userName.Length - 2);
                            ph = EPhase.PE;
                        }
                        else if (userName.EndsWith("PEc"))
                        {
                            userName = userName.Remove(userName.Length - 3);
                            ph = EPhase.PE;
                        }
                    }
                }
            }

            // Name uses the possibly shortened subgroup and user name; null parts show as empty
            // between the slashes.
            Name = group + "/" + subgroup + "/" + userName;
            return ph;
        }

        #endregion
    }
}
