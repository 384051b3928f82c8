/*
 * Turns an alarm code into a short label and a unit for display, and picks the wording from the
 * kind of device that reported the code. AlarmTypeToString is the only method and keeps no state
 * between calls. It starts with the enum name as the label and an empty unit, then tries a chain
 * of device tests. A device with IsUniArch set gets a label built from the text of the enum name,
 * split at the underscore into a base name and a phase number. Every other device type looks the
 * code up in a fixed table written out for that model, usually only after a numeric range check on
 * the code. A code that no table covers keeps the enum name as its label.
 */
using QUADETOR.Structures.SMP;
using System;

namespace QUADETOR.Remoting.Structures
{
    public partial class AlarmsTypes
    {
        /// <summary>
        /// Builds a short display label and a unit for an alarm code, both depending on the
        /// connected device. The label is the return value and the unit comes back through the ref parameter unit.
        /// The uniform-architecture test runs before every device-type test, so a device that
        /// reports IsUniArch never reaches the per-model tables, whatever its type. After that the
        /// device-type tests run in order, and the first one that matches is the only table used.
        /// </summary>
        public static string AlarmTypeToString(SmpIdentify ident, AlarmTypes etype, ref string unit)
        {
            // The enum name is the fallback label. Any branch, range check or switch that matches
            // nothing leaves this value in place, so an unknown code still shows something
            // readable.
            string result = etype.ToString();
            // unit is cleared on every call, even when ident is null. A caller therefore never
            // sees a unit from an earlier call, and a code with no unit comes back as an empty
            // string.
            unit = "";
            // When ident is null, every device test is skipped. The caller then gets the enum name
            // and an empty unit, and no exception is thrown.
            if (ident != null)
            {

                // IsUniArch is read before Identifycation, and this branch never touches
                // Identifycation. For such a device the label comes only from the text of the enum
                // name, never from a per-model table.
                if (ident.IsUniArch)
                {
                    // The label is derived from the text of the enum member, not from its numeric
                    // value. Renaming an enum member therefore changes the label these devices
                    // show, and it can drop the code out of the switch below.
                    string name = etype.ToString();
                    //Jmena alarmu/hodnot v uAdc jsou bez poradoveho cisla faze
                    string[] nameRI = name.Split('_');
                    // phase stays 0 when the name has no underscore. Both postfixes then stay
                    // null, and C# string concatenation treats null as empty. A bare uLL base
                    // would give "U" + "" + (0 % 3 + 1) = "U1".
                    int phase = 0;
                    //Je bez faze
                    string postfixNumber = null;
                    string postfixSpecial = null;
                    // The suffix logic runs only when an underscore exists. Without one, the whole
                    // enum name becomes the base name.
                    if (nameRI.Length > 1)
                    {
                        // The base name is the text before the first underscore. If the suffix is
                        // not an integer, TryParse writes 0 into phase and the increment is
                        // skipped, so postfixNumber becomes "0". A suffix "_0" gives phase 1 and
                        // postfixNumber "1". A suffix "_8" gives phase 9, so postfixSpecial is "3"
                        // and postfixNumber stays null.
                        name = nameRI[0];
                        //Cislo faze zvysit o 1
                        if (int.TryParse(nameRI[1], out phase))
                            phase = phase + 1;
                        //Suma jsou spec hodnoty
                        if (phase == 9)
                            postfixSpecial = "3";
                        else
                            postfixNumber = phase.ToString();
                    }
                    // Only names longer than four characters lose their first four characters. A
                    // seven-character base is matched on its last three characters. A base of four
                    // characters or fewer is compared as it is: uLN_3 keeps "uLN" and, with phase
                    // 4, yields "U4". A name that matches no case below keeps the enum name as its
                    // label.
                    if (name.Length > 4)
                        name = name.Remove(0, 4);
                    // Cases that never set unit leave it as the empty string from the reset
                    // above, so for those names the label has no unit.
                    switch (name)
                    {
                        // The second digit is phase % 3 + 1, which gives pairs. Phase 1 gives
                        // "U12", phase 2 gives "U23", phase 3 gives "U31". Phase 9 gives "U1",
                        // because postfixNumber is null for that case.
                        case "uLL": result = "U" + postfixNumber + (phase % 3 + 1); unit = "V"; break;
                        // This label never uses postfixSpecial, so phase 9 gives a bare "U" with
                        // unit V.
                        case "uLN": result = "U" + postfixNumber; unit = "V"; break;
                        // The Pst and Plt labels get a number but no unit, and they ignore
                        // postfixSpecial.
                        case "pst": result = "Pst" + postfixNumber; break;
                        case "plt": result = "Plt" + postfixNumber; break;
                        // For phase 2 this builds "P2". For phase 9 the special prefix goes in
                        // front and the number is dropped, giving "3P".
                        case "pwr": result = postfixSpecial + "P" + postfixNumber; unit = "W"; break;
                        // This follows the same pattern as pwr with "fh" inserted. Phase 1 gives
                        // "Pfh1" and phase 9 gives "3Pfh".
                        case "pwrfh": result = postfixSpecial + "Pfh" + postfixNumber; unit = "W"; break;
                        // In this branch the unit is written in lowercase as "var". The per-model
                        // tables below write "VAr", so a caller that compares unit strings sees
                        // different text for the two paths.
                        case "var": result = postfixSpecial + "Q" + postfixNumber; unit = "var"; break;
                        case "varfh": result = postfixSpecial + "Qfh" + postfixNumber; unit = "var"; break;
                        // The current label ignores postfixSpecial, so phase 9 yields a bare "I"
                        // with unit A.
                        case "iL": result = "I" + postfixNumber; unit = "A"; break;
                        // The power factor label gets no unit but does take the special prefix.
                        // Phase 9 gives "3PF".
                        case "PF": result = postfixSpecial + "PF" + postfixNumber; break;
                        // S and D both get unit VA and follow the prefix and number pattern, so
                        // phase 9 gives "3S" and "3D".
                        case "S": result = postfixSpecial + "S" + postfixNumber; unit = "VA"; break;
                        case "D": result = postfixSpecial + "D" + postfixNumber; unit = "VA"; break;
                        // The frequency label ignores any phase suffix. Every phase gives "f" with
                        // Hz.
                        case "frekvence": result = "f"; unit = "Hz"; break;
                        // In this branch the THD labels get no unit. The per-model tables below
                        // give "%" for the same kind of label.
                        case "uTHD": result = "THDU" + postfixNumber; break;
                        case "iTHD": result = "THDI" + postfixNumber; break;
                        // The label contains a Greek letter. Phase 1 gives "cos φ1" and phase 9
                        // gives "3cos φ". No unit is set.
                        case "CosFi": result = postfixSpecial + "cos φ" + postfixNumber; break;
                        // This label is fixed at "Ti" with unit °C, whatever the suffix.
                        case "Analog": result = "Ti"; unit = "°C"; break;
                        case "pinst": result = "Pinst" + postfixNumber; break;
                    }
                }
                else if (ident.Identifycation.isDeviceType(Lib.EDeviceType.NoVar_CT))
                {
                    // For this device type the code is recognised by substrings of its enum name,
                    // not by a table of members.
                    string s = etype.ToString();
                    // The test is an ordinal, case-sensitive search for a lowercase "b" anywhere
                    // in the name. It runs before the "in" test, so a name that contains both is
                    // handled only here.
                    if (s.Contains("b"))
                    {
                        // Replace removes every "b" in the name, not only a leading one. "b3"
                        // becomes "3".
                        s = s.Replace("b", "");
                        int i = 0;
                        // TryParse fails if anything other than an integer remains after the
                        // removal. The label then stays the enum name and the unit stays empty.
                        if (int.TryParse(s, out i))
                        {
                            // The displayed number is one-based. "b3" parses as 3 and shows as
                            // "Output 4". No unit is set.
                            result = string.Format("Output {0}", i + 1);
                        }
                    }
                    else if (s.Contains("in"))
                    {
                        // Every "in" is removed. "in0" becomes "0", which is shown as "Input 1".
                        s = s.Replace("in", "");
                        int i = 0;
                        if (int.TryParse(s, out i))
                        {
                            // This uses the same one-based shift as the outputs. A suffix that
                            // does not parse leaves the enum name as the label.
                            result = string.Format("Input {0}", i + 1);
                        }
                    }
                }
                else if (ident.Identifycation.isDeviceType(Lib.EDeviceType.NoVar_CT_IO,
                    Lib.EDeviceType.NoVar_CT_IO_ETH))
                {
                // The switch is the body of this if, with no braces. A code reaches it only when
                // its numeric value is 202 to 204 by these bounds, or when it is b15. A code in
                // that range with no case keeps the enum name.
                if (((int)etype > 200 && (int)etype < 205) ||
                        etype == AlarmsTypes.AlarmTypes.b15)
                    switch (etype)
                    {
                        // LEDs and outputs have no unit, so unit keeps its reset value.
                        case AlarmsTypes.AlarmTypes.b0: result = "LED 1"; break;
                        // LEDs and outputs are numbered from 1 in the label.
                        case AlarmsTypes.AlarmTypes.b1: result = "LED 2"; break;
                        case AlarmsTypes.AlarmTypes.b2: result = "Output 1"; break;
                        case AlarmsTypes.AlarmTypes.b3: result = "Output 2"; break;
                        // On this device type the single input label has no number. NO_VAR_2 below
                        // numbers its two inputs.
                        case AlarmsTypes.AlarmTypes.b15: result = "Input"; break;
                    }
                else if ((int)etype >= 401 && (int)etype <= 471)
                    switch (etype)
                    {
                        // The 401 to 471 range check, inclusive at both ends, gates this whole
                        // table. Suffixes 0, 1 and 2 map to the pairs U12, U23 and U31.
                        case AlarmsTypes.AlarmTypes.uLL_0: result = "U12"; unit = "V"; break;
                        case AlarmsTypes.AlarmTypes.uLL_1: result = "U23"; unit = "V"; break;
                        case AlarmsTypes.AlarmTypes.uLL_2: result = "U31"; unit = "V"; break;
                        case AlarmsTypes.AlarmTypes.uLL_3: result = "U23"; unit = "V"; break;
                        // In the per-model tables, suffix 3 is shown as "N" rather than as a
                        // number. In the uniform branch, the same member uLN_3 would become "U4".
                        case AlarmsTypes.AlarmTypes.uLN_0: result = "U1"; unit = "V"; break;
                        case AlarmsTypes.AlarmTypes.uLN_1: result = "U2"; unit = "V"; break;
                        case AlarmsTypes.AlarmTypes.uLN_2: result = "U3"; unit = "V"; break;
                        case AlarmsTypes.AlarmTypes.uLN_3: result = "UN"; unit = "V"; break;
                        // THD labels in the per-model tables carry unit "%". The uniform branch
                        // gives these no unit.
                        case AlarmsTypes.AlarmTypes.uTHD_0: result = "THDU1"; unit = "%"; break;
                        case AlarmsTypes.AlarmTypes.uTHD_1: result = "THDU2"; unit = "%"; break;
                        case AlarmsTypes.AlarmTypes.uTHD_2: result = "THDU3"; unit = "%"; break;
                        case AlarmsTypes.AlarmTypes.uTHD_3: result = "THDUN"; unit = "%"; break;
                        case AlarmsTypes.AlarmTypes.iTHD_0: result = "THDI1"; unit = "%"; break;
                        case AlarmsTypes.AlarmTypes.iTHD_1: result = "THDI2"; unit = "%"; break;
                        case AlarmsTypes.AlarmTypes.iTHD_2: result = "THDI3"; unit = "%"; break;
                        case AlarmsTypes.AlarmTypes.iTHD_3: result = "THDIN"; unit = "%"; break;
                        // The explicit empty unit repeats the value set by the reset. It keeps
                        // every case in the table visibly setting both outputs.
                        case AlarmsTypes.AlarmTypes.pst_0: result = "Pst1"; unit = ""; break;
                        case AlarmsTypes.AlarmTypes.pst_1: result = "Pst2"; unit = ""; break;
                        case AlarmsTypes.AlarmTypes.pst_2: result = "Pst3"; unit = ""; break;
                        case AlarmsTypes.AlarmTypes.pst_3: result = "PstN"; unit = ""; break;
                        case AlarmsTypes.AlarmTypes.plt_0: result = "Plt1"; unit = ""; break;
                        case AlarmsTypes.AlarmTypes.plt_1: result = "Plt2"; unit = ""; break;
                        case AlarmsTypes.AlarmTypes.plt_2: result = "Plt3"; unit = ""; break;
                        case AlarmsTypes.AlarmTypes.plt_3: result = "PltN"; unit = ""; break;
                        // Suffixes 0 to 3 become 1, 2, 3 and N.
                        case AlarmsTypes.AlarmTypes.pwr_0: result = "P1"; unit = "W"; break;
                        case AlarmsTypes.AlarmTypes.pwr_1: result = "P2"; unit = "W"; break;
                        case AlarmsTypes.AlarmTypes.pwr_2: result = "P3"; unit = "W"; break;
                        case AlarmsTypes.AlarmTypes.pwr_3: result = "PN"; unit = "W"; break;
                        // Suffix 4 is shown as a leading "3" before the letter, so pwr_4 gives
                        // "3P".
                        case AlarmsTypes.AlarmTypes.pwr_4: result = "3P"; unit = "W"; break;
                        // The "fh" variants get " 1.h" after the ordinary label. pwrfh_0 gives "P1
                        // 1.h" and pwrfh_4 gives "3P 1.h".
                        case AlarmsTypes.AlarmTypes.pwrfh_0: result = "P1 1.h"; unit = "W"; break;
                        case AlarmsTypes.AlarmTypes.pwrfh_1: result = "P2 1.h"; unit = "W"; break;
                        case AlarmsTypes.AlarmTypes.pwrfh_2: result = "P3 1.h"; unit = "W"; break;
                        case AlarmsTypes.AlarmTypes.pwrfh_3: result = "PN 1.h"; unit = "W"; break;
                        case AlarmsTypes.AlarmTypes.pwrfh_4: result = "3P 1.h"; unit = "W"; break;
                        // Here the unit is "VAr", unlike the lowercase "var" used in the uniform
                        // branch.
                        case AlarmsTypes.AlarmTypes.var_0: result = "Q1"; unit = "VAr"; break;
                        case AlarmsTypes.AlarmTypes.var_1: result = "Q2"; unit = "VAr"; break;
                        case AlarmsTypes.AlarmTypes.var_2: result = "Q3"; unit = "VAr"; break;
                        case AlarmsTypes.AlarmTypes.var_3: result = "QN"; unit = "VAr"; break;
                        case AlarmsTypes.AlarmTypes.var_4: result = "3Q"; unit = "VAr"; break;
                        case AlarmsTypes.AlarmTypes.varfh_0: result = "Q1 1.h"; unit = "VAr"; break;
                        case AlarmsTypes.AlarmTypes.varfh_1: result = "Q2 1.h"; unit = "VAr"; break;
                        case AlarmsTypes.AlarmTypes.varfh_2: result = "Q3 1.h"; unit = "VAr"; break;
                        case AlarmsTypes.AlarmTypes.varfh_3: result = "QN 1.h"; unit = "VAr"; break;
                        case AlarmsTypes.AlarmTypes.varfh_4: result = "3Q 1.h"; unit = "VAr"; break;
                        case AlarmsTypes.AlarmTypes.iL_0: result = "I1"; unit = "A"; break;
                        case AlarmsTypes.AlarmTypes.iL_1: result = "I2"; unit = "A"; break;
                        case AlarmsTypes.AlarmTypes.iL_2: result = "I3"; unit = "A"; break;
                        case AlarmsTypes.AlarmTypes.iL_3: result = "IN"; unit = "A"; break;
                        // The suffix-4 current label adds an L after the prefix, giving "3IL"
                        // rather than "3I".
                        case AlarmsTypes.AlarmTypes.iL_4: result = "3IL"; unit = "A"; break;
                        case AlarmsTypes.AlarmTypes.D_0: result = "D1"; unit = "VA"; break;
                        case AlarmsTypes.AlarmTypes.D_1: result = "D2"; unit = "VA"; break;
                        case AlarmsTypes.AlarmTypes.D_2: result = "D3"; unit = "VA"; break;
                        case AlarmsTypes.AlarmTypes.D_3: result = "DN"; unit = "VA"; break;
                        case AlarmsTypes.AlarmTypes.D_4: result = "3D"; unit = "VA"; break;
                        case AlarmsTypes.AlarmTypes.S_0: result = "S1"; unit = "VA"; break;
                        case AlarmsTypes.AlarmTypes.S_1: result = "S2"; unit = "VA"; break;
                        case AlarmsTypes.AlarmTypes.S_2: result = "S3"; unit = "VA"; break;
                        case AlarmsTypes.AlarmTypes.S_3: result = "SN"; unit = "VA"; break;
                        case AlarmsTypes.AlarmTypes.S_4: result = "3S"; unit = "VA"; break;
                        // Power factor and cos φ labels get an empty unit.
                        case AlarmsTypes.AlarmTypes.PF_0: result = "PF1"; unit = ""; break;
                        case AlarmsTypes.AlarmTypes.PF_1: result = "PF2"; unit = ""; break;
                        case AlarmsTypes.AlarmTypes.PF_2: result = "PF3"; unit = ""; break;
                        case AlarmsTypes.AlarmTypes.PF_3: result = "PFN"; unit = ""; break;
                        case AlarmsTypes.AlarmTypes.PF_4: result = "3PF"; unit = ""; break;
                        // Suffix 4 puts the 3 in front, as the power labels do. CosFi_4 gives
                        // "3cos φ".
                        case AlarmsTypes.AlarmTypes.CosFi_0: result = "cos φ1"; unit = ""; break;
                        case AlarmsTypes.AlarmTypes.CosFi_1: result = "cos φ2"; unit = ""; break;
                        case AlarmsTypes.AlarmTypes.CosFi_2: result = "cos φ3"; unit = ""; break;
                        case AlarmsTypes.AlarmTypes.CosFi_3: result = "cos φN"; unit = ""; break;
                        case AlarmsTypes.AlarmTypes.CosFi_4: result = "3cos φ"; unit = ""; break;
                        // Analog is the only case in this table whose result depends on a second
                        // device test.
                        case AlarmsTypes.AlarmTypes.Analog:
                            // This asks Identifycation about a different device type, SMD_BM,
                            // inside a branch that was already chosen for the NoVar_CT_IO types.
                            // Only a true answer gives the temperature label.
                            if (ident.Identifycation.isDeviceType(Lib.EDeviceType.SMD_BM))
                            {
                                // Temp with °C is the labelling for the SMD_BM answer.
                                result = "Temp";
                                unit = "°C";
                            }
                            else
                            {
                                // Otherwise the generic label is used with an empty unit.
                                result = "Analog";
                                unit = "";
                            }
                            break;
                        // Frequency has no phase index here either and always shows as "f" in Hz.
                        case AlarmsTypes.AlarmTypes.frekvence: result = "f"; unit = "Hz"; break;
                    }
                }
                else if (ident.Identifycation.isDeviceType(Lib.EDeviceType.NoVar_MK))
                {
                    // This device type uses the same 401 to 471 table but has no bit-code table.
                    // Codes such as b0 keep the enum name as their label.
                    if ((int)etype >= 401 && (int)etype <= 471)
                        switch (etype)
                        {
                            case AlarmsTypes.AlarmTypes.uLL_0: result = "U12"; unit = "V"; break;
                            case AlarmsTypes.AlarmTypes.uLL_1: result = "U23"; unit = "V"; break;
                            case AlarmsTypes.AlarmTypes.uLL_2: result = "U31"; unit = "V"; break;
                            case AlarmsTypes.AlarmTypes.uLL_3: result = "U23"; unit = "V"; break;
                            case AlarmsTypes.AlarmTypes.uLN_0: result = "U1"; unit = "V"; break;
                            case AlarmsTypes.AlarmTypes.uLN_1: result = "U2"; unit = "V"; break;
                            case AlarmsTypes.AlarmTypes.uLN_2: result = "U3"; unit = "V"; break;
                            case AlarmsTypes.AlarmTypes.uLN_3: result = "UN"; unit = "V"; break;
                            case AlarmsTypes.AlarmTypes.uTHD_0: result = "THDU1"; unit = "%"; break;
                            case AlarmsTypes.AlarmTypes.uTHD_1: result = "THDU2"; unit = "%"; break;
                            case AlarmsTypes.AlarmTypes.uTHD_2: result = "THDU3"; unit = "%"; break;
                            case AlarmsTypes.AlarmTypes.uTHD_3: result = "THDUN"; unit = "%"; break;
                            case AlarmsTypes.AlarmTypes.iTHD_0: result = "THDI1"; unit = "%"; break;
                            case AlarmsTypes.AlarmTypes.iTHD_1: result = "THDI2"; unit = "%"; break;
                            case AlarmsTypes.AlarmTypes.iTHD_2: result = "THDI3"; unit = "%"; break;
                            case AlarmsTypes.AlarmTypes.iTHD_3: result = "THDIN"; unit = "%"; break;
                            case AlarmsTypes.AlarmTypes.pst_0: result = "Pst1"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.pst_1: result = "Pst2"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.pst_2: result = "Pst3"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.pst_3: result = "PstN"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.plt_0: result = "Plt1"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.plt_1: result = "Plt2"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.plt_2: result = "Plt3"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.plt_3: result = "PltN"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.pwr_0: result = "P1"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwr_1: result = "P2"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwr_2: result = "P3"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwr_3: result = "PN"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwr_4: result = "3P"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwrfh_0: result = "P1 1.h"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwrfh_1: result = "P2 1.h"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwrfh_2: result = "P3 1.h"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwrfh_3: result = "PN 1.h"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwrfh_4: result = "3P 1.h"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.var_0: result = "Q1"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.var_1: result = "Q2"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.var_2: result = "Q3"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.var_3: result = "QN"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.var_4: result = "3Q"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.varfh_0: result = "Q1 1.h"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.varfh_1: result = "Q2 1.h"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.varfh_2: result = "Q3 1.h"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.varfh_3: result = "QN 1.h"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.varfh_4: result = "3Q 1.h"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.iL_0: result = "I1"; unit = "A"; break;
                            case AlarmsTypes.AlarmTypes.iL_1: result = "I2"; unit = "A"; break;
                            case AlarmsTypes.AlarmTypes.iL_2: result = "I3"; unit = "A"; break;
                            case AlarmsTypes.AlarmTypes.iL_3: result = "IN"; unit = "A"; break;
                            case AlarmsTypes.AlarmTypes.iL_4: result = "3IL"; unit = "A"; break;
                            case AlarmsTypes.AlarmTypes.D_0: result = "D1"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.D_1: result = "D2"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.D_2: result = "D3"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.D_3: result = "DN"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.D_4: result = "3D"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.S_0: result = "S1"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.S_1: result = "S2"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.S_2: result = "S3"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.S_3: result = "SN"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.S_4: result = "3S"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.PF_0: result = "PF1"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.PF_1: result = "PF2"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.PF_2: result = "PF3"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.PF_3: result = "PFN"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.PF_4: result = "3PF"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.CosFi_0: result = "cos φ1"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.CosFi_1: result = "cos φ2"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.CosFi_2: result = "cos φ3"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.CosFi_3: result = "cos φN"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.CosFi_4: result = "3cos φ"; unit = ""; break;
                            // Unlike the NoVar_CT_IO table, Analog here is always "Analog" with no
                            // unit, and there is no second device test.
                            case AlarmsTypes.AlarmTypes.Analog: result = "Analog"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.frekvence: result = "f"; unit = "Hz"; break;
                        }
                }
                else if (ident.Identifycation.isDeviceType(Lib.EDeviceType.NO_VAR_2))
                {
                    // NO_VAR_2 accepts b14 as well as b15 alongside the 202 to 204 range. A code
                    // outside both numeric ranges skips both switches that follow.
                    if (((int)etype > 200 && (int)etype < 205) ||
                            etype == AlarmsTypes.AlarmTypes.b15 || etype == AlarmsTypes.AlarmTypes.b14)
                        switch (etype)
                        {
                            case AlarmsTypes.AlarmTypes.b0: result = "LED 1"; break;
                            case AlarmsTypes.AlarmTypes.b1: result = "LED 2"; break;
                            case AlarmsTypes.AlarmTypes.b2: result = "Output 1"; break;
                            case AlarmsTypes.AlarmTypes.b3: result = "Output 2"; break;
                            // The input numbering runs opposite to the enum suffix: b14 is "Input
                            // 2" and b15 is "Input 1".
                            case AlarmsTypes.AlarmTypes.b14: result = "Input 2"; break;
                            case AlarmsTypes.AlarmTypes.b15: result = "Input 1"; break;
                        }
                    else if ((int)etype >= 401 && (int)etype <= 471)
                        switch (etype)
                        {
                            case AlarmsTypes.AlarmTypes.uLL_0: result = "U12"; unit = "V"; break;
                            case AlarmsTypes.AlarmTypes.uLL_1: result = "U23"; unit = "V"; break;
                            case AlarmsTypes.AlarmTypes.uLL_2: result = "U31"; unit = "V"; break;
                            case AlarmsTypes.AlarmTypes.uLL_3: result = "U23"; unit = "V"; break;
                            case AlarmsTypes.AlarmTypes.uLN_0: result = "U1"; unit = "V"; break;
                            case AlarmsTypes.AlarmTypes.uLN_1: result = "U2"; unit = "V"; break;
                            case AlarmsTypes.AlarmTypes.uLN_2: result = "U3"; unit = "V"; break;
                            case AlarmsTypes.AlarmTypes.uLN_3: result = "UN"; unit = "V"; break;
                            case AlarmsTypes.AlarmTypes.uTHD_0: result = "THDU1"; unit = "%"; break;
                            case AlarmsTypes.AlarmTypes.uTHD_1: result = "THDU2"; unit = "%"; break;
                            case AlarmsTypes.AlarmTypes.uTHD_2: result = "THDU3"; unit = "%"; break;
                            case AlarmsTypes.AlarmTypes.uTHD_3: result = "THDUN"; unit = "%"; break;
                            case AlarmsTypes.AlarmTypes.iTHD_0: result = "THDI1"; unit = "%"; break;
                            case AlarmsTypes.AlarmTypes.iTHD_1: result = "THDI2"; unit = "%"; break;
                            case AlarmsTypes.AlarmTypes.iTHD_2: result = "THDI3"; unit = "%"; break;
                            case AlarmsTypes.AlarmTypes.iTHD_3: result = "THDIN"; unit = "%"; break;
                            case AlarmsTypes.AlarmTypes.pst_0: result = "Pst1"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.pst_1: result = "Pst2"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.pst_2: result = "Pst3"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.pst_3: result = "PstN"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.plt_0: result = "Plt1"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.plt_1: result = "Plt2"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.plt_2: result = "Plt3"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.plt_3: result = "PltN"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.pwr_0: result = "P1"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwr_1: result = "P2"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwr_2: result = "P3"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwr_3: result = "PN"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwr_4: result = "3P"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwrfh_0: result = "P1 1.h"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwrfh_1: result = "P2 1.h"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwrfh_2: result = "P3 1.h"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwrfh_3: result = "PN 1.h"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.pwrfh_4: result = "3P 1.h"; unit = "W"; break;
                            case AlarmsTypes.AlarmTypes.var_0: result = "Q1"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.var_1: result = "Q2"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.var_2: result = "Q3"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.var_3: result = "QN"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.var_4: result = "3Q"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.varfh_0: result = "Q1 1.h"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.varfh_1: result = "Q2 1.h"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.varfh_2: result = "Q3 1.h"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.varfh_3: result = "QN 1.h"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.varfh_4: result = "3Q 1.h"; unit = "VAr"; break;
                            case AlarmsTypes.AlarmTypes.iL_0: result = "I1"; unit = "A"; break;
                            case AlarmsTypes.AlarmTypes.iL_1: result = "I2"; unit = "A"; break;
                            case AlarmsTypes.AlarmTypes.iL_2: result = "I3"; unit = "A"; break;
                            case AlarmsTypes.AlarmTypes.iL_3: result = "IN"; unit = "A"; break;
                            case AlarmsTypes.AlarmTypes.iL_4: result = "3IL"; unit = "A"; break;
                            case AlarmsTypes.AlarmTypes.D_0: result = "D1"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.D_1: result = "D2"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.D_2: result = "D3"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.D_3: result = "DN"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.D_4: result = "3D"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.S_0: result = "S1"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.S_1: result = "S2"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.S_2: result = "S3"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.S_3: result = "SN"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.S_4: result = "3S"; unit = "VA"; break;
                            case AlarmsTypes.AlarmTypes.PF_0: result = "PF1"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.PF_1: result = "PF2"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.PF_2: result = "PF3"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.PF_3: result = "PFN"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.PF_4: result = "3PF"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.CosFi_0: result = "cos φ1"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.CosFi_1: result = "cos φ2"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.CosFi_2: result = "cos φ3"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.CosFi_3: result = "cos φN"; unit = ""; break;
                            case AlarmsTypes.AlarmTypes.CosFi_4: result = "3cos φ"; unit = ""; break;
                            // For this device, Analog is always a temperature, "Temp" in °C, with
                            // no extra device check.
                            case AlarmsTypes.AlarmTypes.Analog: result = "Temp"; unit = "°C"; break;
                            case AlarmsTypes.AlarmTypes.frekvence: result = "f"; unit = "Hz"; break;
                        }
                    // This switch is not part of the if/else above and runs for every code on this
                    // device, after the ranged lookups. For AnalogI_0 and AnalogO_0, the label and
                    // unit it sets are the final ones, even if an earlier switch matched.
                    switch (etype)
                    {
                        // The analog input and output labels use unit mA and a one-based number.
                        case AlarmsTypes.AlarmTypes.AnalogI_0: result = "A I1"; unit = "mA"; break;
                        case AlarmsTypes.AlarmTypes.AnalogO_0: result = "A O1"; unit = "mA"; break;
                    }
                }
                else if (ident.Identifycation.isDeviceType(Lib.EDeviceType.SMD_5PLUS))
                {


                    // Start_SMLMN and End_SMLMN are both inclusive. Codes outside them skip the
                    // switch and keep the enum name with an empty unit.
                    if ((int)etype >= Start_SMLMN && (int)etype <= End_SMLMN)
                        switch (etype)
                    {
                        case AlarmTypes.SMLMN_uLN1C: result = "U1"; unit = "V"; break;
                        case AlarmTypes.SMLMN_uLN2C: result = "U2"; unit = "V"; break;
                        case AlarmTypes.SMLMN_uLN3C: result = "U3"; unit = "V"; break;
                        case AlarmTypes.SMLMN_uLL1C: result = "U12"; unit = "V"; break;
                        case AlarmTypes.SMLMN_uLL2C: result = "U13"; unit = "V"; break;
                        case AlarmTypes.SMLMN_uLL3C: result = "U23"; unit = "V"; break;
                        case AlarmTypes.SMLMN_uTHD1C: result = "THDU1"; unit = "%"; break;
                        case AlarmTypes.SMLMN_uTHD2C: result = "THDU2"; unit = "%"; break;
                        case AlarmTypes.SMLMN_uTHD3C: result = "THDU3"; unit = "%"; break;
                        case AlarmTypes.SMLMN_iTHD1C: result = "THDI1"; unit = "%"; break;
                        case AlarmTypes.SMLMN_iTHD2C: result = "THDI2"; unit = "%"; break;
                        case AlarmTypes.SMLMN_iTHD3C: result = "THDI3"; unit = "%"; break;
                        // The uTHDA codes are labelled with phase pairs rather than single phases:
                        // THDU12, THDU23 and THDU31.
                        case AlarmTypes.SMLMN_uTHDA1C: result = "THDU12"; unit = "%"; break;
                        case AlarmTypes.SMLMN_uTHDA2C: result = "THDU23"; unit = "%"; break;
                        case AlarmTypes.SMLMN_uTHDA3C: result = "THDU31"; unit = "%"; break;
                        case AlarmTypes.SMLMN_i1C: result = "I1"; unit = "A"; break;
                        case AlarmTypes.SMLMN_i2C: result = "I2"; unit = "A"; break;
                        case AlarmTypes.SMLMN_i3C: result = "I3"; unit = "A"; break;
                        // This table has a fourth current, I4, which the other per-model tables do
                        // not list.
                        case AlarmTypes.SMLMN_i4C: result = "I4"; unit = "A"; break;
                        case AlarmTypes.SMLMN_p1C: result = "P1"; unit = "W"; break;
                        case AlarmTypes.SMLMN_p2C: result = "P2"; unit = "W"; break;
                        case AlarmTypes.SMLMN_p3C: result = "P3"; unit = "W"; break;
                        // The totals are written with a leading 3, as in the other tables: 3P,
                        // 3PF, 3S and 3Q.
                        case AlarmTypes.SMLMN_p3PC: result = "3P"; unit = "W"; break;
                        case AlarmTypes.SMLMN_PF1C: result = "PF1"; unit = ""; break;
                        case AlarmTypes.SMLMN_PF2C: result = "PF2"; unit = ""; break;
                        case AlarmTypes.SMLMN_PF3C: result = "PF3"; unit = ""; break;
                        case AlarmTypes.SMLMN_PF3PC: result = "3PF"; unit = ""; break;
                        case AlarmTypes.SMLMN_S1C: result = "S1"; unit = "VA"; break;
                        case AlarmTypes.SMLMN_S2C: result = "S2"; unit = "VA"; break;
                        case AlarmTypes.SMLMN_S3C: result = "S3"; unit = "VA"; break;
                        case AlarmTypes.SMLMN_S3PC: result = "3S"; unit = "VA"; break;
                        case AlarmTypes.SMLMN_var1C: result = "Q1"; unit = "VAr"; break;
                        case AlarmTypes.SMLMN_var2C: result = "Q2"; unit = "VAr"; break;
                        case AlarmTypes.SMLMN_var3C: result = "Q3"; unit = "VAr"; break;
                        case AlarmTypes.SMLMN_var3PC: result = "3Q"; unit = "VAr"; break;
                        // Phase angles get unit "°", kept apart from the temperature unit "°C".
                        case AlarmTypes.SMLMN_fi1C: result = "φ1"; unit = "°"; break;
                        case AlarmTypes.SMLMN_fi2C: result = "φ2"; unit = "°"; break;
                        case AlarmTypes.SMLMN_fi3C: result = "φ3"; unit = "°"; break;
                        case AlarmTypes.SMLMN_frequencyc: result = "f"; unit = "Hz"; break;
                        // Temperature here is labelled "T" rather than "Temp" or "Ti".
                        case AlarmTypes.SMLMN_temperaturec: result = "T"; unit = "°C"; break;

                    }
                }
                else if (ident.Identifycation.isDeviceType(Lib.EDeviceType.NOVAR))
                {
                    // Codes outside Start_NOVAR..End_NOVAR, inclusive, skip the switch. They keep
                    // the enum name with an empty unit, while an in-range code with no case
                    // reaches the default below.
                    if((int)etype >= Start_NOVAR && (int)etype <= End_NOVAR)
                    switch (etype)
                    {
                        // Input and phase indicators are labelled in words and have no unit.
                        case AlarmTypes.NOVAR_Input: result = "Input"; unit = ""; break;
                        case AlarmTypes.NOVAR_Phase1: result = "Phase 1"; unit = ""; break;
                        case AlarmTypes.NOVAR_Phase2: result = "Phase 2"; unit = ""; break;
                        case AlarmTypes.NOVAR_Phase3: result = "Phase 3"; unit = ""; break;
                        case AlarmTypes.NOVAR_uC: result = "U"; unit = "V"; break;
                        case AlarmTypes.NOVAR_u50C: result = "Ufh"; unit = "V"; break;
                        case AlarmTypes.NOVAR_iC: result = "I"; unit = "A"; break;
                        case AlarmTypes.NOVAR_i50C: result = "Ifh"; unit = "A"; break;
                        case AlarmTypes.NOVAR_iRC: result = "Ir"; unit = "A"; break;
                        case AlarmTypes.NOVAR_iIC: result = "Ii"; unit = "A"; break;
                        // The angle is labelled φI with degrees, and THD values use "%".
                        case AlarmTypes.NOVAR_fiC: result = "φI"; unit = "°"; break;
                        case AlarmTypes.NOVAR_ThdIC: result = "ThdI"; unit = "%"; break;
                        case AlarmTypes.NOVAR_ThdUC: result = "ThdU"; unit = "%"; break;
                        case AlarmTypes.NOVAR_frC: result = "f"; unit = "Hz"; break;
                        case AlarmTypes.NOVAR_chlC: result = "CHL"; unit = "%"; break;
                        case AlarmTypes.NOVAR_deltaIC: result = "deltaI"; unit = "A"; break;
                        case AlarmTypes.NOVAR_TC: result = "T"; unit = "°C"; break;
                        case AlarmTypes.NOVAR_Pfh3PC: result = "3Pfh"; unit = "W"; break;
                        case AlarmTypes.NOVAR_Qfh3PC: result = "3Qfh"; unit = "VAr"; break;
                        case AlarmTypes.NOVAR_Sfh3PC: result = "3Sfh"; unit = "VA"; break;
                        case AlarmTypes.NOVAR_S3PC: result = "3S"; unit = "VA"; break;
                        case AlarmTypes.NOVAR_CosFi: result = "3Cos φ"; unit = ""; break;
                        // Relay numbers in the label match the member suffix directly, 1 to 14,
                        // with no shift.
                        case AlarmTypes.NOVAR_relayState1: result = "Relay 1"; unit = ""; break;
                        case AlarmTypes.NOVAR_relayState2: result = "Relay 2"; unit = ""; break;
                        case AlarmTypes.NOVAR_relayState3: result = "Relay 3"; unit = ""; break;
                        case AlarmTypes.NOVAR_relayState4: result = "Relay 4"; unit = ""; break;
                        case AlarmTypes.NOVAR_relayState5: result = "Relay 5"; unit = ""; break;
                        case AlarmTypes.NOVAR_relayState6: result = "Relay 6"; unit = ""; break;
                        case AlarmTypes.NOVAR_relayState7: result = "Relay 7"; unit = ""; break;
                        case AlarmTypes.NOVAR_relayState8: result = "Relay 8"; unit = ""; break;
                        case AlarmTypes.NOVAR_relayState9: result = "Relay 9"; unit = ""; break;
                        case AlarmTypes.NOVAR_relayState10: result = "Relay 10"; unit = ""; break;
                        case AlarmTypes.NOVAR_relayState11: result = "Relay 11"; unit = ""; break;
                        case AlarmTypes.NOVAR_relayState12: result = "Relay 12"; unit = ""; break;
                        case AlarmTypes.NOVAR_relayState13: result = "Relay 13"; unit = ""; break;
                        case AlarmTypes.NOVAR_relayState14: result = "Relay 14"; unit = ""; break;
                        // Harmonic labels put the order after a comma: Ih, 3 up to Ih, 19 for
                        // current, and Uh, 3 up to Uh, 19 for voltage. All of them use "%".
                        case AlarmTypes.NOVAR_HarmI3: result = "Ih, 3"; unit = "%"; break;
                        case AlarmTypes.NOVAR_HarmI5: result = "Ih, 5"; unit = "%"; break;
                        case AlarmTypes.NOVAR_HarmI7: result = "Ih, 7"; unit = "%"; break;
                        case AlarmTypes.NOVAR_HarmI9: result = "Ih, 9"; unit = "%"; break;
                        case AlarmTypes.NOVAR_HarmI11: result = "Ih, 11"; unit = "%"; break;
                        case AlarmTypes.NOVAR_HarmI13: result = "Ih, 13"; unit = "%"; break;
                        case AlarmTypes.NOVAR_HarmI15: result = "Ih, 15"; unit = "%"; break;
                        case AlarmTypes.NOVAR_HarmI17: result = "Ih, 17"; unit = "%"; break;
                        case AlarmTypes.NOVAR_HarmI19: result = "Ih, 19"; unit = "%"; break;
                        case AlarmTypes.NOVAR_HarmU3: result = "Uh, 3"; unit = "%"; break;
                        case AlarmTypes.NOVAR_HarmU5: result = "Uh, 5"; unit = "%"; break;
                        case AlarmTypes.NOVAR_HarmU7: result = "Uh, 7"; unit = "%"; break;
                        case AlarmTypes.NOVAR_HarmU9: result = "Uh, 9"; unit = "%"; break;
                        case AlarmTypes.NOVAR_HarmU11: result = "Uh, 11"; unit = "%"; break;
                        case AlarmTypes.NOVAR_HarmU13: result = "Uh, 13"; unit = "%"; break;
                        case AlarmTypes.NOVAR_HarmU15: result = "Uh, 15"; unit = "%"; break;
                        case AlarmTypes.NOVAR_HarmU17: result = "Uh, 17"; unit = "%"; break;
                        case AlarmTypes.NOVAR_HarmU19: result = "Uh, 19"; unit = "%"; break;
                        // NovarPhase is shown as "A" with no unit, and the per-phase groups below
                        // use the same label.
                        case AlarmTypes.NOVAR_NovarPhase: result = "A"; unit = ""; break;
                        case AlarmTypes.NOVAR_Unom: result = "Unom"; unit = "V"; break;
                        // The per-phase groups _1, _2 and _3 put the phase number straight after
                        // the letter: U1, U1fh, I1r, φI1, ThdI1 and so on.
                        case AlarmTypes.NOVAR_1_uC: result = "U1"; unit = "V"; break;
                        case AlarmTypes.NOVAR_1_u50C: result = "U1fh"; unit = "V"; break;
                        case AlarmTypes.NOVAR_1_iC: result = "I1"; unit = "A"; break;
                        case AlarmTypes.NOVAR_1_i50C: result = "I1fh"; unit = "A"; break;
                        case AlarmTypes.NOVAR_1_iRC: result = "I1r"; unit = "A"; break;
                        case AlarmTypes.NOVAR_1_iIC: result = "I1i"; unit = "A"; break;
                        case AlarmTypes.NOVAR_1_fiC: result = "φI1"; unit = "°"; break;
                        case AlarmTypes.NOVAR_1_ThdIC: result = "ThdI1"; unit = "%"; break;
                        // In this table cos is written with a capital C, "Cos φ1". Other tables
                        // write "cos φ".
                        case AlarmTypes.NOVAR_1_CosFi: result = "Cos φ1"; unit = ""; break;
                        case AlarmTypes.NOVAR_1_HarmI3: result = "I1h, 3"; unit = "%"; break;
                        case AlarmTypes.NOVAR_1_HarmI5: result = "I1h, 5"; unit = "%"; break;
                        case AlarmTypes.NOVAR_1_HarmI7: result = "I1h, 7"; unit = "%"; break;
                        case AlarmTypes.NOVAR_1_HarmI9: result = "I1h, 9"; unit = "%"; break;
                        case AlarmTypes.NOVAR_1_HarmI11: result = "I1h, 11"; unit = "%"; break;
                        case AlarmTypes.NOVAR_1_HarmI13: result = "I1h, 13"; unit = "%"; break;
                        case AlarmTypes.NOVAR_1_HarmI15: result = "I1h, 15"; unit = "%"; break;
                        case AlarmTypes.NOVAR_1_HarmI17: result = "I1h, 17"; unit = "%"; break;
                        case AlarmTypes.NOVAR_1_HarmI19: result = "I1h, 19"; unit = "%"; break;
                        case AlarmTypes.NOVAR_1_NovarPhase: result = "A"; unit = ""; break;
                        // Every phase group shows Unom with the same text. The label alone
                        // therefore does not tell which phase a Unom alarm came from.
                        case AlarmTypes.NOVAR_1_Unom: result = "Unom"; unit = "V"; break;
                        case AlarmTypes.NOVAR_2_uC: result = "U2"; unit = "V"; break;
                        case AlarmTypes.NOVAR_2_u50C: result = "U2fh"; unit = "V"; break;
                        case AlarmTypes.NOVAR_2_iC: result = "I2"; unit = "A"; break;
                        case AlarmTypes.NOVAR_2_i50C: result = "I2fh"; unit = "A"; break;
                        case AlarmTypes.NOVAR_2_iRC: result = "I2r"; unit = "A"; break;
                        case AlarmTypes.NOVAR_2_iIC: result = "I2i"; unit = "A"; break;
                        case AlarmTypes.NOVAR_2_fiC: result = "φI2"; unit = "°"; break;
                        case AlarmTypes.NOVAR_2_ThdIC: result = "ThdI2"; unit = "%"; break;
                        case AlarmTypes.NOVAR_2_CosFi: result = "Cos φ2"; unit = ""; break;
                        case AlarmTypes.NOVAR_2_HarmI3: result = "I2h, 3"; unit = "%"; break;
                        case AlarmTypes.NOVAR_2_HarmI5: result = "I2h, 5"; unit = "%"; break;
                        case AlarmTypes.NOVAR_2_HarmI7: result = "I2h, 7"; unit = "%"; break;
                        case AlarmTypes.NOVAR_2_HarmI9: result = "I2h, 9"; unit = "%"; break;
                        case AlarmTypes.NOVAR_2_HarmI11: result = "I2h, 11"; unit = "%"; break;
                        case AlarmTypes.NOVAR_2_HarmI13: result = "I2h, 13"; unit = "%"; break;
                        case AlarmTypes.NOVAR_2_HarmI15: result = "I2h, 15"; unit = "%"; break;
                        case AlarmTypes.NOVAR_2_HarmI17: result = "I2h, 17"; unit = "%"; break;
                        case AlarmTypes.NOVAR_2_HarmI19: result = "I2h, 19"; unit = "%"; break;
                        case AlarmTypes.NOVAR_2_NovarPhase: result = "A"; unit = ""; break;
                        case AlarmTypes.NOVAR_2_Unom: result = "Unom"; unit = "V"; break;
                        case AlarmTypes.NOVAR_3_uC: result = "U3"; unit = "V"; break;
                        case AlarmTypes.NOVAR_3_u50C: result = "U3fh"; unit = "V"; break;
                        case AlarmTypes.NOVAR_3_iC: result = "I3"; unit = "A"; break;
                        case AlarmTypes.NOVAR_3_i50C: result = "I3fh"; unit = "A"; break;
                        case AlarmTypes.NOVAR_3_iRC: result = "I3r"; unit = "A"; break;
                        case AlarmTypes.NOVAR_3_iIC: result = "I3i"; unit = "A"; break;
                        case AlarmTypes.NOVAR_3_fiC: result = "φI3"; unit = "°"; break;
                        case AlarmTypes.NOVAR_3_ThdIC: result = "ThdI3"; unit = "%"; break;
                        case AlarmTypes.NOVAR_3_CosFi: result = "Cos φ3"; unit = ""; break;
                        case AlarmTypes.NOVAR_3_HarmI3: result = "I3h, 3"; unit = "%"; break;
                        case AlarmTypes.NOVAR_3_HarmI5: result = "I3h, 5"; unit = "%"; break;
                        case AlarmTypes.NOVAR_3_HarmI7: result = "I3h, 7"; unit = "%"; break;
                        case AlarmTypes.NOVAR_3_HarmI9: result = "I3h, 9"; unit = "%"; break;
                        case AlarmTypes.NOVAR_3_HarmI11: result = "I3h, 11"; unit = "%"; break;
                        case AlarmTypes.NOVAR_3_HarmI13: result = "I3h, 13"; unit = "%"; break;
                        case AlarmTypes.NOVAR_3_HarmI15: result = "I3h, 15"; unit = "%"; break;
                        case AlarmTypes.NOVAR_3_HarmI17: result = "I3h, 17"; unit = "%"; break;
                        case AlarmTypes.NOVAR_3_HarmI19: result = "I3h, 19"; unit = "%"; break;
                        case AlarmTypes.NOVAR_3_NovarPhase: result = "A"; unit = ""; break;
                        case AlarmTypes.NOVAR_3_Unom: result = "Unom"; unit = "V"; break;
                        // This is the only switch with a default. An in-range code that has no
                        // case returns its enum name with unit "?", unlike out-of-range codes,
                        // which return an empty unit.
                        default: result = etype.ToString(); unit = "?"; break;
                    }
                }
                else if (ident.Identifycation.isDeviceType(Lib.EDeviceType.SMYZ))
                {
                    // Start_SMYZ and End_SMYZ are inclusive. A code outside them keeps the enum
                    // name with an empty unit.
                    if ((int)etype >= Start_SMYZ && (int)etype <= End_SMYZ)
                        switch (etype)
                        {
                            case AlarmTypes.SMYZ_Cos1c: result = "cos φ1"; unit = ""; break;
                            case AlarmTypes.SMYZ_Cos2c: result = "cos φ2"; unit = ""; break;
                            case AlarmTypes.SMYZ_Cos3c: result = "cos φ3"; unit = ""; break;
                            // The frequency unit here includes square brackets, "[Hz]". A caller
                            // that appends the unit shows the brackets.
                            case AlarmTypes.SMYZ_Frc: result = "f"; unit = "[Hz]"; break;
                            case AlarmTypes.SMYZ_I1c: result = "I1"; unit = "A"; break;
                            case AlarmTypes.SMYZ_I2c: result = "I2"; unit = "A"; break;
                            case AlarmTypes.SMYZ_I3c: result = "I3"; unit = "A"; break;
                            case AlarmTypes.SMYZ_P1c: result = "P1"; unit = "W"; break;
                            case AlarmTypes.SMYZ_P2c: result = "P2"; unit = "W"; break;
                            case AlarmTypes.SMYZ_P3c: result = "P3"; unit = "W"; break;
                            case AlarmTypes.SMYZ_PF1c: result = "PF1"; unit = ""; break;
                            case AlarmTypes.SMYZ_PF2c: result = "PF2"; unit = ""; break;
                            case AlarmTypes.SMYZ_PF3c: result = "PF3"; unit = ""; break;
                            case AlarmTypes.SMYZ_Q1c: result = "Q1"; unit = "VAr"; break;
                            case AlarmTypes.SMYZ_Q2c: result = "Q2"; unit = "VAr"; break;
                            case AlarmTypes.SMYZ_Q3c: result = "Q3"; unit = "VAr"; break;
                            case AlarmTypes.SMYZ_S1c: result = "S1"; unit = "VA"; break;
                            case AlarmTypes.SMYZ_S2c: result = "S2"; unit = "VA"; break;
                            case AlarmTypes.SMYZ_S3c: result = "S3"; unit = "VA"; break;
                            // Temperature is "T" in °C, as in the SMLMN table.
                            case AlarmTypes.SMYZ_Tc: result = "T"; unit = "°C"; break;
                            case AlarmTypes.SMYZ_ThdI1c: result = "THDI1"; unit = "%"; break;
                            case AlarmTypes.SMYZ_ThdI2c: result = "THDI2"; unit = "%"; break;
                            case AlarmTypes.SMYZ_ThdI3c: result = "THDI3"; unit = "%"; break;
                            case AlarmTypes.SMYZ_ThdU1c: result = "THDU1"; unit = "%"; break;
                            case AlarmTypes.SMYZ_ThdU2c: result = "THDU2"; unit = "%"; break;
                            case AlarmTypes.SMYZ_ThdU3c: result = "THDU3"; unit = "%"; break;
                            case AlarmTypes.SMYZ_U1c: result = "U1"; unit = "V"; break;
                            case AlarmTypes.SMYZ_U2c: result = "U2"; unit = "V"; break;
                            case AlarmTypes.SMYZ_U3c: result = "U3"; unit = "V"; break;
                            // The line-to-line voltages come from the Upp members and are labelled
                            // U12, U13 and U23.
                            case AlarmTypes.SMYZ_Upp1c: result = "U12"; unit = "V"; break;
                            case AlarmTypes.SMYZ_Upp2c: result = "U13"; unit = "V"; break;
                            case AlarmTypes.SMYZ_Upp3c: result = "U23"; unit = "V"; break;
                        }
                }
                else if(ident.Identifycation.isDeviceType(Lib.EDeviceType.SMD_SV,Lib.EDeviceType.SMD_SV_IT) && (int)etype >= Start_SMD && (int)etype <= End_SMD)
                {
                    // The range test is part of the else-if condition itself. An SMD_SV or
                    // SMD_SV_IT code outside Start_SMD..End_SMD matches no branch at all and keeps
                    // the enum name with an empty unit.
                    switch (etype)
                    {
                        // Only three SMD codes are named: iL_0 as Iac1, iL_4 as Idc1 and iL_8 as a
                        // temperature. Any other in-range SMD code keeps the enum name.
                        case AlarmsTypes.AlarmTypes.SMD_iL_0: result = "Iac1"; unit = "A"; break;
                        case AlarmsTypes.AlarmTypes.SMD_iL_4: result = "Idc1"; unit = "A"; break;
                        case AlarmsTypes.AlarmTypes.SMD_iL_8: result = "T"; unit = "°C"; break;
                    }
                }
            }
            // result is never null: it starts as the enum name, and every assignment gives it a
            // string literal, a formatted string or a concatenation.
            return result;
        }
    }
}
