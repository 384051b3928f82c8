/*
 * Builds a readable device type name from the enum values in the object's deviceTypes list. Each
 * value's text (from deviceTypeToString) may hold a long and a short form separated by '|'.
 * GetExtraShortDeviceTypeString keeps only the first usable short form. GetDeviceTypeString joins
 * the chosen part of every value, tidies the spacing, and then runs an ordered chain of string
 * replacements; some of them apply only when isDeviceType finds a given mode flag in the same
 * list. Both methods read deviceTypes without changing it, and because each replacement works on
 * the output of the one before, the order of the calls is part of the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace QUADETOR.Lib
{
    public partial class CIdentificationI
    {
        /// <summary>
        /// Returns the short form of only the first device type that yields non-empty text, or an
        /// empty string when no entry does, including when deviceTypes is empty.
        /// </summary>
        public string GetExtraShortDeviceTypeString()
        {
            // Starts empty so that a list with no usable entry still gives "" rather than null,
            // and the tidy-up below is skipped.
            string resultstring = "";
            string t = "";
            string[] ts;
            // Walks deviceTypes in list order, so when several entries have text, the earliest one
            // decides the result.
            for (int i = 0; i < deviceTypes.Count; i++)
            {
                t = deviceTypeToString(deviceTypes[i]);
                if (!string.IsNullOrEmpty(t))
                {
                    // Text without '|' is kept whole. With '|', only the part after the first
                    // separator is kept, and any further parts are ignored.
                    ts = t.Split('|');
                    if (ts.Length > 1)
                        t = ts[1];
                    // An entry whose short part is empty, such as "Long|", fails this check. The
                    // loop then goes on to the next entry rather than falling back to the long
                    // part.
                    if (!string.IsNullOrEmpty(t))
                    {
                        resultstring += t;
                        break;
                    }
                }
            }
            // Replaces pairs of spaces with one space and trims the ends, but only when something
            // was found.
            if (!string.IsNullOrEmpty(resultstring))
            {
                resultstring = resultstring.Replace("  ", " ");
                resultstring = resultstring.Trim();
            }

            // These two fixed replacements also run on an empty result, where they have no effect.
            // Unlike the matching replacements in GetDeviceTypeString, they add no trailing space.
            resultstring = resultstring.Replace("SMC144 4", "SMC 144");
            resultstring = resultstring.Replace("PA144 4", "PA 144");
            return resultstring;
        }

        /// <summary>
        /// Returns a user-set name if there is one. Otherwise it joins the long or short part of
        /// every device type's text and passes the joined string through general clean-ups and then
        /// mode-specific renames. The largest block applies only for the DT6_MOD_UMD and
        /// DT6_MOD_HELV modes.
        /// </summary>
        public string GetDeviceTypeString(bool ShortVersion)
        {
            // A non-empty UserName takes priority over everything below, including all the
            // mode-based renames.
            if (!string.IsNullOrEmpty(UserName))
                return UserName;


            // For these modes the full form is used whatever the caller passed. The parameter is
            // overwritten here, so every later test of ShortVersion in this call sees false.
            if (isDeviceType(EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_DK_ELVIS, EDeviceType.DT6_MOD_ALIAS1, EDeviceType.DT6_MOD_ALIAS2, EDeviceType.DT6_MOD_ALIAS3, EDeviceType.DT6_MOD_BRAVOVEL_PAD, EDeviceType.DT6_MOD_ZALREFEN ,EDeviceType.DT6_MOD_DIOS))
                ShortVersion = false;

            // Starts empty so that a call with no usable device type text returns "" after passing
            // harmlessly through the replacements.
            string resultstring = "";
            string t = "";
            string[] ts;
            // Unlike the extra-short method, this loop does not stop at the first hit. Every
            // entry's chosen part is added in list order with no separator in between, so the
            // order of deviceTypes shapes the joined text.
            for (int i = 0; i < deviceTypes.Count; i++)
            {
                t = deviceTypeToString(deviceTypes[i]);
                if (!string.IsNullOrEmpty(t))
                {
                    // When '|' is present, index 1 is the short form and index 0 the long form.
                    // Text without '|' is used as it is in both cases.
                    ts = t.Split('|');
                    if (ts.Length > 1)
                    {
                        if (ShortVersion)
                            t = ts[1];
                        else
                            t = ts[0];
                    }
                    // An empty chosen part, such as the short side of "Long|", adds nothing, and
                    // the loop continues.
                    if (!string.IsNullOrEmpty(t))
                        resultstring += t;
                }
            }
            // Replaces pairs of spaces with one space and trims, before the pattern replacements
            // below rely on single spacing.
            if (!string.IsNullOrEmpty(resultstring))
            {
                resultstring = resultstring.Replace("  ", " ");
                resultstring = resultstring.Trim();
            }

            // Moves a plus sign in front of its space, so "A +B" becomes "A+ B".
            resultstring = resultstring.Replace(" +", "+ ");

            //typename-replace
            resultstring = resultstring.Replace("SMC144 4", "SMC 144 ");
            // These replacements add a trailing space. Any double space or trailing space they
            // create is removed by the second collapse-and-trim step further down.
            resultstring = resultstring.Replace("SMC144", "SMC 144 ");
            resultstring = resultstring.Replace("PA144 4", "PA 144 ");
            resultstring = resultstring.Replace("PA144", "PA 144 ");

            // Each of these three prefix checks drops the same inner token group from strings that
            // begin with that prefix. Other strings keep the group.
            if (resultstring.StartsWith("NOVAR 2400"))
            {
                resultstring = resultstring.Replace(" N N N ", " ");
            }
            if (resultstring.StartsWith("NOVAR 2100"))
            {
                resultstring = resultstring.Replace(" N N N ", " ");
            }
            if (resultstring.StartsWith("NOVAR 2200"))
            {
                resultstring = resultstring.Replace(" N N N ", " ");
            }

            // Exact whole-string match, so a string that differs only by an extra suffix is left
            // unchanged.
            if (resultstring == "BCPM 233.012 S X/5A N E")
                resultstring = "BCPM 233.012 S X/5A E";

            // This special case has to run before the general '$' removal below. Otherwise the
            // marker would already be gone and the prefix would no longer match.
            if (resultstring.StartsWith("BCPM 134.R12 $D"))
            {
                resultstring = resultstring.Replace("BCPM 134.R12 $D", "BCPM 134D.R12");
            }
            // A second spacing pass repairs the double and trailing spaces left by the inserting
            // replacements above.
            if (!string.IsNullOrEmpty(resultstring))
            {
                resultstring = resultstring.Replace("  ", " ");
                resultstring = resultstring.Trim();
                // " $" is removed before any remaining "$", so a marker preceded by a space takes
                // the space with it: "A $B" becomes "AB".
                resultstring = resultstring.Replace(" $", "");
                resultstring = resultstring.Replace("$", "");
            }
            // Any string with this prefix collapses to the prefix alone, dropping every option
            // that follows it.
            if (resultstring.StartsWith("BC REDIS"))
            { resultstring = "BC REDIS"; }


            // These two joins turn a token and the letter or digit after it into one token. Later
            // patterns, such as the one-mode exact matches, are written in the joined form.
            if (resultstring.Contains(" LB E"))
            { resultstring = resultstring.Replace(" LB E", " LBE"); }
            if (resultstring.Contains(" LB 4"))
            { resultstring = resultstring.Replace(" LB 4", " LB4"); }
            

            // From here on, each mode check is independent. When deviceTypes holds several mode
            // flags, several blocks run in turn, each working on the output of the earlier ones.
            if (isDeviceType(EDeviceType.DT6_MOD_CA))
            {
                resultstring = resultstring.Replace("SMY 134 M 230 X/333mV N E", "SMY-CA M 230 X/333mV N E");
                resultstring = resultstring.Replace("SMY 133 U 230 X/333mV RI E", "SMY-CA");
                resultstring = resultstring.Replace("SMY 133 M 230 X/333mV N E", "SMY-CA");
                // Uses the non-short-circuit '&' on two bools. This gives the same result as '&&',
                // because both operands are plain values.
                if ((resultstring == "SMY 133") & ShortVersion)
                    resultstring = "SMY-CA";
                if ((resultstring == "SMY 134") & ShortVersion)
                    resultstring = "SMY-CA";
            }
            // In the long form, every occurrence of the family token is renamed. In the short
            // form, only an exact match of the bare token is renamed.
            if (isDeviceType(EDeviceType.DT6_MOD_CAPRO))
            {
                if (!ShortVersion)
                    resultstring = resultstring.Replace("SMY 134", "SMY-CA PRO");
                if ((resultstring == "SMY 134") & ShortVersion)
                    resultstring = "SMY-CA PRO";
            }
            // The longest variants are replaced first. If the bare family token were replaced
            // first, the longer patterns could no longer match.
            if (isDeviceType(EDeviceType.DT6_MOD_DIOS))
            {
                resultstring = resultstring.Replace("SMY 133 U 400 X/5A V E4 N G3", "DIOS02C G3");
                resultstring = resultstring.Replace("SMY 133 U 230 X/5A V E4 G2", "DIOS02CG2");
                resultstring = resultstring.Replace("SMY 133 U 230 X/5A V E4", "DIOS02C");
                resultstring = resultstring.Replace("SMY 133", "DIOS03");
                if ((resultstring == "SMY 133") & ShortVersion)
                    resultstring = "DIOS03";
                resultstring = resultstring.Replace("SIMON S 1 W", "Bravo HPI C 3UI W");
                resultstring = resultstring.Replace("SIMON S 1 N", "Bravo HPI C 3UI");
            }
            // This mode removes every space, so its patterns are written compactly and the result
            // keeps no spaces unless a replacement adds them.
            if (isDeviceType(EDeviceType.DT6_MOD_STAN))
            {
                resultstring = resultstring.Replace(" ", "");
                resultstring = resultstring.Replace("SML133U230X/5AIIE", "EM-71EL");
                if ((resultstring == "SML133") & ShortVersion)
                    resultstring = "EM-71EL";
            }
            // Same compact approach as the block above: spaces are removed first, then one full
            // pattern and one bare token are renamed.
            if (isDeviceType(EDeviceType.DT6_MOD_DK_ELVIS))
            {
                resultstring = resultstring.Replace(" ", "");
                resultstring = resultstring.Replace("ARTIQ233SX/5ABXE", "AQE 3");
                if ((resultstring == "ARTIQ233") & ShortVersion)
                    resultstring = "AQE 3";
            }
            // Replaces every occurrence of the three-letter token, wherever it appears in the
            // string, not only at the start.
            if (isDeviceType(EDeviceType.DT6_MOD_BRAVOVEL_PAD))
            {
                resultstring = resultstring.Replace("SMY", "PAD");
            }
            // Spaces are removed first, so each pattern below is written without spaces. Each
            // replacement may add spaces back into its output.
            if (isDeviceType(EDeviceType.DT6_MOD_ALIAS1))
            {
                resultstring = resultstring.Replace(" ", "");
                resultstring = resultstring.Replace("ARTIQ235UX/5AE", "PM 235 U X/5A E");
                resultstring = resultstring.Replace("ARTIQ235DUX/5AE", "PM 235D U X/5A E");
                resultstring = resultstring.Replace("SMY133U230X/5AVE4G2", "DIOS02CG2");
                resultstring = resultstring.Replace("SMY133U230X/5AVE4", "DIOS02C");
                resultstring = resultstring.Replace("SMC133DU230X/5AE", "HKSM133");
                resultstring = resultstring.Replace("NOVAR2100R15E","HKPC680");
                resultstring = resultstring.Replace("NOVAR2100R094", "Genius A109");
                resultstring = resultstring.Replace("NOVAR2400R164", "Genius A316");
                resultstring = resultstring.Replace("SML133U230X/5AIIM","PowerCount96");
                resultstring = resultstring.Replace("SML133U230X/5AIIE", "PowerCount96 EL");
                resultstring = resultstring.Replace("SML133U230X/5AII4", "PowerCount96 S");
            }
            // These two modes only compact the string by removing all spaces, with no renaming.
            if (isDeviceType(EDeviceType.DT6_MOD_ALIAS2))
            {
                resultstring = resultstring.Replace(" ", "");
            }
            if (isDeviceType(EDeviceType.DT6_MOD_ALIAS3))
            {
                resultstring = resultstring.Replace(" ", "");
            }

            // Every test here compares the whole string with its spacing intact. Two different
            // source strings can map to the same result.
            if (isDeviceType(EDeviceType.DT6_MOD_ZALREFEN))
            {
                if (resultstring == "SML 133 U 400 X/5A II E N G3")
                { resultstring= "MIEZ 37001"; }
                if (resultstring == "SML 133 L 400 X/5A II E N G3")
                { resultstring = "MIEZ 37002"; }
                if (resultstring == "EMI 12 S X/333mV") // 23.2.20
                { resultstring = "MIEZ 37100"; }
                if (resultstring == "SML 133 U 230 X/5A II N")
                { resultstring = "MIEZ 37000"; }
                if (resultstring == "SML 133 U 230 X/5A II E")
                { resultstring = "MIEZ 37001"; }
                if (resultstring == "SML 133 L 230 X/5A II E")
                { resultstring = "MIEZ 37002"; }
                if (resultstring == "SMY 134 S 230 X/5A AT LBE")
                { resultstring = "MIEZ 37010"; }
                if (resultstring == "SMY 134 S 400 X/5A AT LBE N G3")
                { resultstring = "MIEZ 37010"; }
                if (resultstring == "SMC 133D L 230 X/5A E")
                { resultstring = "MIEZ 37020"; }
            }
            // The block for these two modes first reduces the string to a compact form, then maps
            // known model strings. Within each family it follows the same pattern: specific
            // variants, then exact bare tokens, then a prefix catch-all marked with '*'.
            if (isDeviceType(EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV))
            {
                // Removing every capital N also affects letters inside model tokens; the line
                // after the next one puts the lost letter back into one prefix. All patterns in
                // this block are therefore written without N and without spaces.
                resultstring = resultstring.Replace("N", ""); //Remove all N for 690V
                resultstring = resultstring.Replace(" ", ""); //Remove all spaces for new format
                //bugfixes, when N after G3,... removed...
                resultstring = resultstring.Replace("OVAR", "NOVAR");
                // These exact matches compare against the fully compacted string, after both the N
                // removal and the space removal.
                if (resultstring == "BCPM233.012SX/5AE")
                    resultstring = "MMB 700"; //23.04.21
                if (resultstring == "BC235UX/4VE") // 16.4.2024
                   resultstring = "UMD 707DC";

                //und G2-Lösung
                if (isDeviceType(EDeviceType.DT6_MOD_G2) && (resultstring.EndsWith("G2")))
                    resultstring = resultstring.Remove(resultstring.Length - 2);

                // The channel suffixes are turned back into the bare number, so the text matches
                // the suffix-free patterns below. The same suffix is appended again at the end of
                // the string after mapping. For example, with DT2_F2 present, "…12.F2…" becomes
                // "…12…" and then gets ".F2" added at the end.
                if (isDeviceType(EDeviceType.DT2_EMI12))
                {
                    if (isDeviceType(EDeviceType.DT2_F1))
                    {
                        resultstring = resultstring.Replace("12.F1", "12");
                    }
                    if (isDeviceType(EDeviceType.DT2_F2))
                    {
                        resultstring = resultstring.Replace("12.F2", "12");
                    }
                    if (isDeviceType(EDeviceType.DT2_F3))
                    {
                        resultstring = resultstring.Replace("12.F3", "12");
                    }
                    if (isDeviceType(EDeviceType.DT2_F4))
                    {
                        resultstring = resultstring.Replace("12.F4", "12");
                    }
                    if (isDeviceType(EDeviceType.DT2_CH1))
                    {
                        resultstring = resultstring.Replace("12.1", "12");
                    }
                    if (isDeviceType(EDeviceType.DT2_CH2))
                    {
                        resultstring = resultstring.Replace("12.2", "12");
                    }
                    if (isDeviceType(EDeviceType.DT2_CH3))
                    {
                        resultstring = resultstring.Replace("12.3", "12");
                    }
                }
                // The order matters where one pattern starts another: the variants with longer
                // suffixes are listed before the shorter base pattern, which would otherwise match
                // first and leave the extra characters behind.
                resultstring = resultstring.Replace("EMU3S230", "MMU 3");
                resultstring = resultstring.Replace("EMU3S400EEG4", "MMU 4");
                resultstring = resultstring.Replace("EMS3S400EEG4", "MMU 4Plus");
                resultstring = resultstring.Replace("EMI12SX/333mVSP21", "MMI 12 333mV SP21");
                resultstring = resultstring.Replace("EMI12SX/333mVSP10", "MMI 12GC");
                resultstring = resultstring.Replace("EMI12SX/333mVG3", "MMI 12Plus");
                resultstring = resultstring.Replace("EMI12SX/333mV", "MMI 12 333mV");
                resultstring = resultstring.Replace("EMI12SX/100mA", "MMI 12 100mA");
                resultstring = resultstring.Replace("EMI12SHALL", "MMI 12DC");
                resultstring = resultstring.Replace("EMI12SFLEX", "MMI 12FLEX");
                resultstring = resultstring.Replace("EMI12SRCM", "MMI 12RCM");
                // Suffixes are appended in the fixed order F1 to F4, then CH1 to CH3. If several
                // flags are present, all of their suffixes are added in that order, whatever order
                // they had in the original text.
                if (isDeviceType(EDeviceType.DT2_EMI12))
                {
                    if (isDeviceType(EDeviceType.DT2_F1))
                    {
                        resultstring += ".F1";
                    }
                    if (isDeviceType(EDeviceType.DT2_F2))
                    {
                        resultstring += ".F2";
                    }
                    if (isDeviceType(EDeviceType.DT2_F3))
                    {
                        resultstring += ".F3";
                    }
                    if (isDeviceType(EDeviceType.DT2_F4))
                    {
                        resultstring += ".F4";
                    }
                    if (isDeviceType(EDeviceType.DT2_CH1))
                    {
                        resultstring += ".1";
                    }
                    if (isDeviceType(EDeviceType.DT2_CH2))
                    {
                        resultstring += ".2";
                    }
                    if (isDeviceType(EDeviceType.DT2_CH3))
                    {
                        resultstring += ".3";
                    }
                }
                // Plain renaming with no flag check; it applies whenever the compacted pattern
                // occurs.
                resultstring = resultstring.Replace("SIMOS1W", "MMD 700");

                // More specific variants come before the shorter forms that are their prefixes. If
                // the shorter forms went first, the longer inputs would be cut short and keep a
                // stray tail.
                resultstring = resultstring.Replace("NOVAR2700R18HTE4", "UMC 2718TE");
                resultstring = resultstring.Replace("NOVAR2700R24HTE4", "UMC 2724TE"); 
                resultstring = resultstring.Replace("NOVAR2400R09", "UMC 2409");
                resultstring = resultstring.Replace("NOVAR2600R07HLUE4", "UMC 2607ME");
                resultstring = resultstring.Replace("NOVAR2600R07E", "UMC 2607E");               
                resultstring = resultstring.Replace("NOVAR2600R07", "UMC 2607");
                resultstring = resultstring.Replace("NOVAR2600R16HLUE4", "UMC 2616ME");
                resultstring = resultstring.Replace("NOVAR2600R16E", "UMC 2616E");
                resultstring = resultstring.Replace("NOVAR2600R16", "UMC 2616");
                resultstring = resultstring.Replace("NOVAR2600R18", "UMC 2618");
                // Only an exact bare token is affected here. Anything longer is left for the
                // prefix test below.
                if ((resultstring == "NOVAR2600") && ShortVersion)
                    resultstring = "UMC 2600";
                // Catch-all for this family: any remaining string with the prefix becomes a '*'
                // form. This is why the listed variants must be handled before this point.
                if (resultstring.StartsWith("NOVAR26"))
                    resultstring = "UMC 26*";
                // Same three-step scheme as the family above: a known variant, the bare token,
                // then a prefix catch-all.
                resultstring = resultstring.Replace("SMM133M230X/333mV4", "UMD 703S");
                if ((resultstring == "SMM133") && ShortVersion)
                    resultstring = "UMD 703";
                if (resultstring.StartsWith("SMM133"))
                    resultstring = "UMD 7*";
                resultstring = resultstring.Replace("MIO4410SDRT", "IO-M 544");
                if ((resultstring == "MIO4410") && ShortVersion)
                    resultstring = "IO-M";
                if (resultstring.StartsWith("MIO4410"))
                    resultstring = "IO-M*";


                // This run lists the longest variants, the ones ending in G3, first, so that
                // shorter patterns later in the block do not consume parts of them.
                resultstring = resultstring.Replace("SMV134U400X/5AAAE4G3", "UMD 98RCM-EL");
                resultstring = resultstring.Replace("SMY133U400X/5AII4G3", "UMD 97CBM");
                resultstring = resultstring.Replace("SMY133U400X/5AIIEG3", "UMD 97EL");
                resultstring = resultstring.Replace("SMY133L400X/5AIIEG3", "UMD 97EL 24V");
                resultstring = resultstring.Replace("SMY133U400X/5AVE4G3", "UMD 97E");
                resultstring = resultstring.Replace("SMY133L400X/5AVE4G3", "UMD 97E 24V");
                resultstring = resultstring.Replace("SMY133L400X/5AII4G3", "UMD 97CBM 24V");
                resultstring = resultstring.Replace("SMY133U400X/333mVIIE4G3", "UMD 97E 333mV");
                resultstring = resultstring.Replace("SMY133U400X/333mVIIEG3", "UMD 97EL 333mV");
                resultstring = resultstring.Replace("SMY133L400X/333mVIIEG3", "UMD 97EL 24V 333mV");
                resultstring = resultstring.Replace("SMY133U400X/333mVII4G3", "UMD 97CBM 333mV");
                resultstring = resultstring.Replace("SMY133L400X/333mVII4G3", "UMD 97CBM 24V 333mV");
                resultstring = resultstring.Replace("SMY133U400X/5ARREG3", "UMD 97EL RR");
                resultstring = resultstring.Replace("SMP133SC400X/5AWE4G3", "UMD 97EVU");
                resultstring = resultstring.Replace("SMY134U400X/5AAAE4G3", "UMD 98RCM");
                resultstring = resultstring.Replace("SMY134U400X/5AATE4G3", "UMD 98RCM-T");
                resultstring = resultstring.Replace("SMY134L400X/5AAAE4G3", "UMD 98RCM 24V");
                resultstring = resultstring.Replace("SMY134L400X/5AATE4G3", "UMD 98RCM-T 24V");
                resultstring = resultstring.Replace("SMY134U400FLEXATE4G3", "UMD 98RCM-T Flex");
                resultstring = resultstring.Replace("SMY134S400FLEXLBEG3SP10", "UMD 98Flex GC");
                resultstring = resultstring.Replace("SMY134S400X/5ALBEG3SP10", "UMD 98GC");
                resultstring = resultstring.Replace("SMY134S400X/5AEG3SP10", "UMD 98GC EL 12V");
                resultstring = resultstring.Replace("SMY134S400X/5AATLBEG3", "UMD 98LB");
                resultstring = resultstring.Replace("SMY134S400X/5ALB4G3", "UMD 98LB-CBM");
                resultstring = resultstring.Replace("SMP134S400X/333mVDTLBEG3", "UMD 98EVU Flex LB");
                resultstring = resultstring.Replace("SMP134S400X/5AATLB4G3", "UMD 98EVU LB-CBM");
                resultstring = resultstring.Replace("SMP134S400X/5AATLB4G3", "UMD 98EVU LB-CBM SP21");
                resultstring = resultstring.Replace("SMP134S400X/5ADTLBEG3", "UMD 98EVU LB");
                resultstring = resultstring.Replace("SMY134U400X/5ADTE4G3", "UMD 98T");
                resultstring = resultstring.Replace("SMY134S400FLEXLBEG3", "UMD 98Flex LB");
                resultstring = resultstring.Replace("SMY134S400X/333mVATLBEG3", "UMD 98Flex LB");

                // Within this family, patterns that carry an extra trailing letter come before the
                // same pattern without it. If the bare form were replaced first, the trailing
                // letter would be left dangling after the new name.
                resultstring = resultstring.Replace("SML133U400X/5AIIEG3", "UMD 96EL");
                resultstring = resultstring.Replace("SML133U230X/333mVIISP18", "UMD 96 333mV SP18");
                resultstring = resultstring.Replace("SML133L400X/333mVIIE", "UMD 96EL 24V 690 333mV");
                resultstring = resultstring.Replace("SML133L230X/333mVIIE", "UMD 96EL 24V 333mV");
                resultstring = resultstring.Replace("SML133U400X/333mVIIE", "UMD 96EL 690 333mV");
                resultstring = resultstring.Replace("SML133U230X/333mVIIE", "UMD 96EL 333mV");
                resultstring = resultstring.Replace("SML133U230X/333mVII4", "UMD 96S 333mV");
                resultstring = resultstring.Replace("SML133L230X/333mVII4", "UMD 96S 24V 333mV");
                resultstring = resultstring.Replace("SML133U230X/333mVIIM", "UMD 96M 333mV");
                resultstring = resultstring.Replace("SML133U230X/333mVII", "UMD 96 333mV");
                resultstring = resultstring.Replace("SML133U230X/5ARRE", "UMD 96EL RR");
                resultstring = resultstring.Replace("SML133S230X/5AIIE", "UMD 96EL 12V");
                resultstring = resultstring.Replace("SML133U230X/5AIIM", "UMD 96M");
                resultstring = resultstring.Replace("SML133L230X/5AIIE", "UMD 96EL 24V");
                resultstring = resultstring.Replace("SML133L230X/5AII4", "UMD 96S 24V");
                resultstring = resultstring.Replace("SML133L400X/5AII4", "UMD 96S 24V 690");
                resultstring = resultstring.Replace("SML133L400X/5AIIE", "UMD 96EL 24V 690");
                resultstring = resultstring.Replace("SML133U400X/5AII4", "UMD 96S 690");
                resultstring = resultstring.Replace("SML133U400X/5AIIE", "UMD 96EL 690");
                resultstring = resultstring.Replace("SML133U400X/5AIIM", "UMD 96M 690");
                resultstring = resultstring.Replace("SML133L230X/5AIIM", "UMD 96M 24V");
                resultstring = resultstring.Replace("SML133L400X/5AIIM", "UMD 96M 24V 690");
                resultstring = resultstring.Replace("SML133U230X/5AII4", "UMD 96S");
                resultstring = resultstring.Replace("SML133U230X/5AIIE", "UMD 96EL");
                resultstring = resultstring.Replace("SML133U400X/5AII", "UMD 96 690");
                resultstring = resultstring.Replace("SML133L400X/5AII", "UMD 96 24V 690");
                resultstring = resultstring.Replace("SML133L230X/5AII", "UMD 96 24V");
                resultstring = resultstring.Replace("SML133U230X/5AII", "UMD 96");
                resultstring = resultstring.Replace("SML133U230X/5A", "UMD 96L");
                resultstring = resultstring.Replace("SML133II4", "UMD 96S");
                resultstring = resultstring.Replace("SML133IIE", "UMD 96EL");
                resultstring = resultstring.Replace("SML133II", "UMD 96");
                // After the specific mappings above, any leftover string with this prefix goes to
                // the '*' form. Variants that are not listed lose all their detail.
                if ((resultstring == "SML133") && ShortVersion)
                    resultstring = "UMD 96";
                if (resultstring.StartsWith("SML133"))
                    resultstring = "UMD 96*";
                // The mode renames earlier in the method can produce hyphenated intermediate names
                // that reach this block. They are mapped here, with the longer patterns before
                // "SMY-CAPRO" and "SMY-CA", which are prefixes of them.
                resultstring = resultstring.Replace("SMY-CAPROSM400X/333mVAALBEG3", "MMD 98RCM");
                resultstring = resultstring.Replace("SMY-CAM400X/333mVEG3", "MMD 97");

                resultstring = resultstring.Replace("SMY-CAPROSM400X/333mVAALBE", "MMD 98RCM");
                resultstring = resultstring.Replace("SMY-CAPRO", "MMD 98");
                resultstring = resultstring.Replace("SMY-CAM230X/333mVNE", "MMD 97");
                resultstring = resultstring.Replace("SMY-CAM230X/333mVE", "MMD 97");

                // This broad replacement runs after the specific hyphenated patterns, so it only
                // catches the forms that are left.
                resultstring = resultstring.Replace("SMY-CA", "MMD 97");
                resultstring = resultstring.Replace("SMY133UC230X/5A4SDG3", "UMD 97CBM CNSD");
                resultstring = resultstring.Replace("SMY133UC230X/5A4G3", "UMD 97CBM CNN");
                resultstring = resultstring.Replace("SMY133UC400X/5A4G3", "UMD 97CBM CNN");
                resultstring = resultstring.Replace("SMY133UC400X/333mV4G3", "UMD 97CBM CNN 333mV");
                // The two spellings in each pair map to the same name; the variant with the extra
                // letter is listed first so it is matched whole.
                resultstring = resultstring.Replace("SMZ134H400X/5AAAVTE4G3", "UMD 911");
                resultstring = resultstring.Replace("SMZ134H400X/5AAAVE4G3", "UMD 911");
                resultstring = resultstring.Replace("SMZ134S400X/5AAAVTLBE4G3", "UMD 911LB");
                resultstring = resultstring.Replace("SMZ134S400X/5AAAVLBE4G3", "UMD 911LB");
                
                resultstring = resultstring.Replace("SMZ244H400X/5AFE4", "UMD 913G");
                resultstring = resultstring.Replace("SMZ244H400X/5AE4", "UMD 913");

                // These patterns without G3 run after the G3 set above. A G3 string has already
                // been renamed by then and no longer contains these patterns.
                resultstring = resultstring.Replace("SMY134S230X/5ALBESP10", "UMD 98GC");
                resultstring = resultstring.Replace("SMY134S230FLEXLBESP10", "UMD 98Flex GC");
                resultstring = resultstring.Replace("SMY134S230X/5AESP10", "UMD 98GC EL 12V");
                resultstring = resultstring.Replace("SMY134U230X/5ADTE4", "UMD 98T");
                resultstring = resultstring.Replace("SMY134S230X/5AATLBE", "UMD 98LB");
                resultstring = resultstring.Replace("SMY133L400X/333mVIIE", "UMD 97EL 24V 690 333mV");
                resultstring = resultstring.Replace("SMY134U230X/5AAAE4", "UMD 98RCM");
                resultstring = resultstring.Replace("SMY134U230X/5AATE4", "UMD 98RCM-T");
                resultstring = resultstring.Replace("SMY134L230X/5AAAE4", "UMD 98RCM 24V");
                resultstring = resultstring.Replace("SMY134U400X/5AAAE4", "UMD 98RCM 690");
                resultstring = resultstring.Replace("SMY134U400X/5AATE4", "UMD 98RCM-T 690");
                resultstring = resultstring.Replace("SMY134L230X/5AATE4", "UMD 98RCM-T 24V");
                resultstring = resultstring.Replace("SMY134L400X/5AAAE4", "UMD 98RCM 24V 690");
                resultstring = resultstring.Replace("SMY134L400X/5AATE4", "UMD 98RCM-T 24V 690");
                resultstring = resultstring.Replace("SMY134U230FLEXATE4", "UMD 98RCM-T Flex");
                resultstring = resultstring.Replace("SMY134S230FLEXLBE", "UMD 98Flex LB");
                resultstring = resultstring.Replace("SMP134S400X/5ADTE4G3", "UMD 98EVU");

                // The longer form with the SP suffix is replaced first, so the shorter pattern
                // does not leave that suffix hanging after the new name.
                resultstring = resultstring.Replace("SMP133S230X/5AWE4SP1", "UMD 97EVU");
                resultstring = resultstring.Replace("SMP133S230X/5AWE4", "UMD 97EVU");
                resultstring = resultstring.Replace("SMY133U230X/333mVII4G2", "UMD 97CBM 333mV");
                resultstring = resultstring.Replace("SMY133L230X/333mVII4G2", "UMD 97CBM 24V 333mV");
                resultstring = resultstring.Replace("SMY133U400X/5AII4G2", "UMD 97CBM 690");
                resultstring = resultstring.Replace("SMY133L400X/5AII4G2", "UMD 97CBM 24V 690");
                resultstring = resultstring.Replace("SMY133L230X/5AII4G2", "UMD 97CBM 24V");
                resultstring = resultstring.Replace("SMY133U230X/5AII4G2", "UMD 97CBM");
                resultstring = resultstring.Replace("SMY133II4G2", "UMD 97CBM");

                // Longer tails come before shorter ones. For example, the pattern ending in "II"
                // without a letter must follow those ending in "IIE" or "II4".
                resultstring = resultstring.Replace("SMY133U230X/333mVIIE4", "UMD 97E 333mV");
                resultstring = resultstring.Replace("SMY133L230X/333mVIIE", "UMD 97EL 24V 333mV");
                resultstring = resultstring.Replace("SMY133U230X/333mVRIE", "UMD 97EL 333mV");
                resultstring = resultstring.Replace("SMY133U230X/333mVIIE", "UMD 97EL 333mV");
                resultstring = resultstring.Replace("SMY133U230X/333mVII4", "UMD 97CBM 333mV");
                resultstring = resultstring.Replace("SMY133L230X/333mVII4", "UMD 97CBM 24V 333mV");
                resultstring = resultstring.Replace("SMY133L400X/5AVE4", "UMD 97E 24V 690");
                resultstring = resultstring.Replace("SMY133U400X/5AII4", "UMD 97CBM 690");
                resultstring = resultstring.Replace("SMY133L400X/5AII4", "UMD 97CBM 24V 690");
                resultstring = resultstring.Replace("SMY133U230X/5ARRE", "UMD 97EL RR");
                resultstring = resultstring.Replace("SMY133U400X/5AIIE", "UMD 97EL 690");
                resultstring = resultstring.Replace("SMY133L400X/5AIIE", "UMD 97EL 24V 690");
                resultstring = resultstring.Replace("SMY133L230X/5AIIE", "UMD 97EL 24V");
                resultstring = resultstring.Replace("SMY133L230X/5AII4", "UMD 97CBM 24V");
                resultstring = resultstring.Replace("SMY133L230X/5AVE4", "UMD 97E 24V");
                resultstring = resultstring.Replace("SMY133U230X/5AVE4", "UMD 97E");
                resultstring = resultstring.Replace("SMY133U400X/5AVE4", "UMD 97E 690");
                resultstring = resultstring.Replace("SMY133U230X/5AII4", "UMD 97CBM");
                resultstring = resultstring.Replace("SMY133U230X/5AIIE", "UMD 97EL");
                resultstring = resultstring.Replace("SMY133U230X/5AII", "UMD 97");
                resultstring = resultstring.Replace("SMY133IIE4", "UMD 97E");
                resultstring = resultstring.Replace("SMY133II4", "UMD 97CBM");
                resultstring = resultstring.Replace("SMY133IIE", "UMD 97EL");
                resultstring = resultstring.Replace("SMY133II", "UMD 97");

                // The exact bare token is checked before the prefix catch-all, which would
                // otherwise turn it into the '*' form.
                if ((resultstring == "SMY133") && ShortVersion)
                    resultstring = "UMD 97";
                if (resultstring.StartsWith("SMY133"))
                    resultstring = "UMD 97*";

                // Specific variants, then the bare token, then the prefix catch-all, in the same
                // order as the other families.
                resultstring = resultstring.Replace("SMZ133U400X/5ARIAET", "UMD 807");
                resultstring = resultstring.Replace("SMZ133U400X/5ARIAE4", "UMD 807E");
                resultstring = resultstring.Replace("SMZ133U400X/5ARIET", "UMD 807EL");
                resultstring = resultstring.Replace("SMZ133RINET", "UMD 807");
                resultstring = resultstring.Replace("SMZ133RIAE4", "UMD 807E");
                if ((resultstring == "SMZ133") && ShortVersion)
                    resultstring = "UMD 807";
                if (resultstring.StartsWith("SMZ133"))
                    resultstring = "UMD 807*";

                // Variants ending in "U" go to a '*' name directly. They are listed before the
                // shorter forms, which are their prefixes.
                resultstring = resultstring.Replace("SMKEFE133S230X/333mVU", "UMD 92S*");
                resultstring = resultstring.Replace("SMKEFE133S230X/5AU", "UMD 92S*");
                resultstring = resultstring.Replace("SMKEFE133S230X/333mVG2", "UMD 92S 12V 333mV");
                resultstring = resultstring.Replace("SMKEFE133S230X/333mV", "UMD 92S 12V 333mV");
                resultstring = resultstring.Replace("SMKEFE133S230X/5AG2", "UMD 92S 12V 5A");
                resultstring = resultstring.Replace("SMKEFE133S230X/5A", "UMD 92S 12V 5A");
                if ((resultstring == "SMKEFE133") && ShortVersion)
                    resultstring = "UMD 92S";
                if (resultstring.StartsWith("SMKEFE133"))
                    resultstring = "UMD 92S*";

                // The variant with the extra "I4" tail is replaced before the shorter base
                // pattern, which would otherwise match first.
                resultstring = resultstring.Replace("SMK133U230X/5AI4", "UMD 94S");
                resultstring = resultstring.Replace("SMK133U230X/5A", "UMD 94");
                if ((resultstring == "SMK133") && ShortVersion)
                    resultstring = "UMD 94";
                if (resultstring.StartsWith("SMK133"))
                    resultstring = "UMD 94*";

                // These three full patterns are mapped before the prefix test below collapses any
                // other string in the family.
                resultstring = resultstring.Replace("SMC235DUX/5AE", "UMD 709");
                resultstring = resultstring.Replace("SMC235URCME", "UMD 707RCM");
                resultstring = resultstring.Replace("SMC235UX/5AE", "UMD 708");

                // Any string still starting with this prefix after the three mappings above is
                // replaced by a fixed name.
                if (resultstring.StartsWith("SMC235"))
                {
                    if (ShortVersion)
                        resultstring = "UMD 709";
                    else
                        resultstring = "UMD 709*";
                }

                // The 233 variants are handled first. The 235 prefix block follows, and then a
                // test on the bare family prefix that catches every other ARTIQ string.
                resultstring = resultstring.Replace("ARTIQ233S10X/10VE", "UMD 710MVU 10V");
                resultstring = resultstring.Replace("ARTIQ233S3.25/V3X/5AE", "UMD 710MVU");
                resultstring = resultstring.Replace("ARTIQ233DSX/5AE", "UMD 710EVU");
                resultstring = resultstring.Replace("ARTIQ233SX/5AE", "UMD 710EVU");
                resultstring = resultstring.Replace("ARTIQ235DUX/5AE", "UMD 710A");
                // This narrower prefix test must stay before the broader ARTIQ test below, or that
                // test would take these strings first.
                if (resultstring.StartsWith("ARTIQ235"))
                {
                    if (ShortVersion)
                        resultstring = "UMD 710A";
                    else
                        resultstring = "UMD 710*";
                }

                // By this point the 233 and 235 strings have already been renamed. The remaining
                // ARTIQ strings fall to the broader prefix test below.
                resultstring = resultstring.Replace("ARTIQ144UX/100mAE", "UMD 706");
                resultstring = resultstring.Replace("ARTIQ144UP005E", "UMD 706A P005");
                if (resultstring.StartsWith("ARTIQ"))
                {
                    if (ShortVersion)
                        resultstring = "UMD 706";
                    else
                        resultstring = "UMD 706*";
                }

                // Checked before the specific replacements: any string of this family that
                // contains "RCM" anywhere becomes one fixed name.
                if (resultstring.StartsWith("PA144") && resultstring.Contains("RCM"))
                    resultstring = "UMD 704RCM";
                resultstring = resultstring.Replace("PA144LX/100mAIDE", "UMD 704EL 24V");
                resultstring = resultstring.Replace("PA144UX/100mAIDE", "UMD 704EL");
                resultstring = resultstring.Replace("PA144UX/100mAIM", "UMD 704M");
                resultstring = resultstring.Replace("PA144UX/100mAID", "UMD 704");
                resultstring = resultstring.Replace("PA144LX/100mAID", "UMD 704 24V");
                resultstring = resultstring.Replace("PA144AIM", "UMD 704M");
                resultstring = resultstring.Replace("PA144AIDE", "UMD 704EL");
                resultstring = resultstring.Replace("PA144AID", "UMD 704");
                // Exact and prefix catch-alls for this family run after all the listed variants
                // have been mapped.
                if (resultstring.StartsWith("PA144") && ShortVersion)
                    resultstring = "UMD 704";
                if (resultstring.StartsWith("PA144"))
                    resultstring = "UMD 704*";



                // Variants with the longer "Flex" and "LB" tails are spelled out in full. Any
                // other string with the 134 prefix is then sent to the '*' form.
                resultstring = resultstring.Replace("SMC134DU400X/5AATEE4G4", "UMD 705RCM-T");
                resultstring = resultstring.Replace("SMC134DS400X/5AATLBEE4G4", "UMD 705LB");
                resultstring = resultstring.Replace("SMC134DU400X/333mVATEE4G4", "UMD 705RCM-T Flex");
                resultstring = resultstring.Replace("SMC134DS400X/333mVATLBEE4G4", "UMD 705LB Flex");
                // Unlike most families, this prefix has no short-form branch; every leftover
                // string gets the '*' name.
                if (resultstring.StartsWith("SMC134"))
                {
                    resultstring = "UMD 705*";
                }

                // Handled separately from the 134 prefix above, so strings in this family are
                // unaffected by that catch-all.
                resultstring = resultstring.Replace("SMC133DU230X/5AU", "UMD 705CBM");
                resultstring = resultstring.Replace("SMC133DU230X/5AE", "UMD 705E");
                resultstring = resultstring.Replace("SMC133DL230X/5AE", "UMD 705E 24V");
                resultstring = resultstring.Replace("SMC133DL230X/5AU", "UMD 705CBM 24V");
                resultstring = resultstring.Replace("SMC133S230X/5AE", "UMD 705X");
                if (resultstring.StartsWith("SMC133") && ShortVersion)
                    resultstring = "UMD 705";
                if (resultstring.StartsWith("SMC133"))
                    resultstring = "UMD 705*";

                // Same pattern as the family with the "RCM" check above: an RCM check first, then
                // one full mapping, then the short and '*' catch-alls.
                if (resultstring.StartsWith("SMC144") && resultstring.Contains("RCM"))
                    resultstring = "UMD 705RCM";
                resultstring = resultstring.Replace("SMC144UX/100mAIDE", "UMD 705");
                if (resultstring.StartsWith("SMC144") && ShortVersion)
                    resultstring = "UMD 705";
                if (resultstring.StartsWith("SMC144"))
                    resultstring = "UMD 705*";

                // An "RCM" anywhere in the string takes priority over the three specific mappings
                // that follow.
                if (resultstring.StartsWith("SMC118") && resultstring.Contains("RCM"))
                    resultstring = "UMD 701RCM";
                resultstring = resultstring.Replace("SMC118U230X/100mAIDE", "UMD 701");
                resultstring = resultstring.Replace("SMC118U230X/4VIDE", "UMD 701DC");
                resultstring = resultstring.Replace("SMC118L230X/4VIDE", "UMD 701DC 24V");
                if (resultstring.StartsWith("SMC118") && ShortVersion)
                    resultstring = "UMD 701";
                if (resultstring.StartsWith("SMC118"))
                    resultstring = "UMD 701*";


                // Tries each suffix from "SP1" to "SP39" and makes sure a space separates it from
                // the text before it. For example, "ABCSP21" ends with "SP21"; the match starts at
                // index 3, where the previous character 'C' is not a space, so the result is "ABC
                // SP21".
                for (int i1 = 1; i1 < 40; i1++)
                {
                    if (resultstring.EndsWith("SP" + i1))
                    {
                        // Requiring an index greater than zero means a string that begins with the
                        // suffix has no previous character to check, so nothing is inserted.
                        int i = resultstring.IndexOf("SP" + i1);
                        if (i > 0)
                        {
                            // The space is added only when it is missing, so a string that already
                            // has "ABC SP21" stays unchanged.
                            if (resultstring[i - 1] != ' ')
                                resultstring = resultstring.Insert(i, " ");
                        }
                    }
                }
            }
            // Modes that have no block of their own reach here with only the general clean-ups
            // applied.
            return resultstring;
        }

        /// <summary>
        /// Returns true when at least one of the given types is present in deviceTypes. Called with
        /// no arguments, it gets an empty array and returns false.
        /// </summary>
        public bool isDeviceType(params EDeviceType[] d)
        {
            // Guards against an explicit null array, which params still allows a caller to pass.
            if (d == null)
                return false;

            // Checks each requested type against every list entry and returns at the first match.
            // The cost grows with the number of requested types times the length of the list.
            for (int j = 0; j < d.Length; j++)
            {
                for (int i = 0; i < deviceTypes.Count; i++)
                {
                    if (d[j] == deviceTypes[i])
                        return true;
                }
            }
            // Reached when no requested type is in the list, and also when deviceTypes is empty.
            return false;
        }
    }
}
