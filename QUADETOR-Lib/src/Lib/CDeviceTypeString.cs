/*
 * Turns one EDeviceType value into a short fixed display text. A caller passes the value to the
 * constructor, which stores it in the public deviceType field. ToString then switches on that
 * field and returns a string literal chosen for each enum member, or "N/A" for any member that has
 * no case. The object holds no other state and the lookup runs again on every call, so changing
 * deviceType after construction changes the next result. Many members share the same text and
 * several map to an empty string, so a returned text cannot be turned back into a single enum
 * value.
 */
using System;

namespace QUADETOR.Lib
{
    /// <summary>
    /// Wraps exactly one EDeviceType value and has no equality members of its own. Two instances
    /// holding the same deviceType are therefore different objects under the default reference
    /// equality of a class, even though their ToString results match.
    /// </summary>
    public class CDeviceTypeString
    {
        /// <summary>
        /// The result depends only on deviceType; no formatting, culture, padding or trimming is
        /// applied at run time, and every possible return value is a literal written in this
        /// method. Because this overrides object.ToString, string interpolation, string.Concat and
        /// Console.Write on an instance produce the same text. Example: new
        /// CDeviceTypeString(EDeviceType.DT2_SMP_ETH).ToString() yields "ETH".
        /// </summary>
        public override string ToString()
        {
            // Every case returns at once, so no case falls through and the order of the cases has
            // no effect on which text is chosen. C# rejects two case labels with the same constant
            // value at compile time. A case added for a member already listed, or for a member
            // whose underlying value equals one already listed, will therefore stop the build.
            // Search by member name when editing, since the region blocks do not sort the members.
            switch (deviceType)
            {
                #region type 1
                // An empty string here and in the other cases that return one is a different
                // result from the default "N/A". A caller can tell a listed member that has no
                // display text apart from a member that has no case at all, but only by comparing
                // against both values.
                case EDeviceType.DT1_None:
                    return "";// DEVTYPE_NONE

                // Apart from DT1_M_NOVAR, every case from DT1_None through DT1_QUADETOR_SHORT
                // returns an empty string. Showing any of these members therefore gives no visible
                // text; only the trailing comment beside each return records which member it was.
                case EDeviceType.DT1_SMP:
                    return "";// DEVTYPE_SMP

                case EDeviceType.DT1_SMY_SMZ:
                    return "";// DEVTYPE_SMY_SMZ

                case EDeviceType.DT1_NOVAR:
                    return "";// DEVTYPE_NOVAR

                case EDeviceType.DT1_M_NOVAR:
                    return "Novar 2x xx";

                case EDeviceType.DT1_SMM_SML_SMN:
                    return "";// DEVTYPE_SMM_SML_SMN

                case EDeviceType.DT1_ES_MODULE:
                    return "";// DEVTYPE_ES_MODULE

                case EDeviceType.DT1_KWZ:
                    return "";// DEVTYPE_KWZ

                case EDeviceType.DT1_ZPA:
                    return "";// DEVTYPE_ZPA

                case EDeviceType.DT1_NZR:
                    return "";// DEVTYPE_NZR

                case EDeviceType.DT1_PA33:
                    return "";// DEVTYPE_PA33

                case EDeviceType.DT1_SMC:
                    return "";// DEVTYPE_SMC

                case EDeviceType.DT1_QUADETOR_SHORT:
                    return "";// DEVTYPE_QUADETOR_SHORT

                // The three texts from here down to DT1_SMP_BRAVO end with a space. Text appended
                // directly after them is already separated, and a caller that trims the result
                // loses that space. No other DT1 text in this switch ends with a space.
                case EDeviceType.DT1_SMP_SIMON_PLUS:
                    return "SIMON PLUS ";// DEVTYPE_SMP_SIMON_PLUS

                case EDeviceType.DT1_SMP_SIMON_PQ:
                    return "SIMON PQ ";// DEVTYPE_SMP_SIMON_PQ

                // The text returned for DT1_SMP_BRAVO does not contain the member's name, so
                // searching the output for the member name will not find it.
                case EDeviceType.DT1_SMP_BRAVO:
                    return "NEMO ";// DEVTYPE_SMP_BRAVO

                case EDeviceType.DT1_KM_GPRS:
                    return "KM GPRS";// DEVTYPE_KM_GPRS

                // This DT2 member sits among DT1 cases, and DT2_ES_01_Novar follows it. The DT1
                // and DT2 prefixes are interleaved throughout the switch, so the region a case
                // sits in says nothing about its prefix.
                case EDeviceType.DT2_ES_101_485_232Line:
                    return "ES 101 (485/232 Line)";

                case EDeviceType.DT2_ES_01_Novar:
                    return "ES 01 (NOVAR)";

                // DT1_KLASA, DT1_KLASA1 and DT1_KLASA2 return one shared stem, with no suffix, "
                // 144" and " 235" respectively. The 1 and 2 at the end of the member names do not
                // appear in the text.
                case EDeviceType.DT1_KLASA:
                    return "ARTIQ";

                case EDeviceType.DT1_KLASA1:
                    return "ARTIQ 144";

                case EDeviceType.DT1_KLASA2:
                    return "ARTIQ 235";

                // Many DT1 members whose names end in digits return a stem, a space and those
                // digits. For example, DT1_SMC235 gives "SMC 235" and DT1_SMZ244 gives "SMZ 244".
                // The same stem followed by different digits gives different texts.
                case EDeviceType.DT1_SMC235:
                    return "SMC 235";

                case EDeviceType.DT1_SMC233:
                    return "SMC 233";

                // A G4 at the end of the name becomes a separate word, so DT1_SMC233G4 gives "SMC
                // 233 G4".
                case EDeviceType.DT1_SMC233G4:
                    return "SMC 233 G4";

                case EDeviceType.DT1_BC235:
                    return "BC 235";

                case EDeviceType.DT1_SMZ244:
                    return "SMZ 244";

                case EDeviceType.DT1_ARTIQ233:
                    return "ARTIQ 233";

                case EDeviceType.DT1_ARTIQ244:
                    return "ARTIQ 244";

                // DT1_BCREDIS splits its name into two words, giving "BC REDIS", rather than
                // following the digit pattern of its neighbours.
                case EDeviceType.DT1_BCREDIS:
                    return "BC REDIS";

                case EDeviceType.DT1_SML133:
                    return "SML 133";

                case EDeviceType.DT1_SMY133:
                    return "SMY 133";

                case EDeviceType.DT1_SMZ133:
                    return "SMZ 133";

                case EDeviceType.DT1_SMP133:
                    return "SMP 133";

                case EDeviceType.DT1_SMY134:
                    return "SMY 134";

                case EDeviceType.DT1_SMY133G2:
                    return "SMY 133 G2";

                // DT1_SMY133CA and DT1_SMY133CAPRO return a hyphenated stem without the 133 from
                // the member name, and the PRO part becomes a separate word. Both therefore differ
                // from the plain "SMY 133" given by DT1_SMY133.
                case EDeviceType.DT1_SMY133CA:
                    return "SMY-CA";

                case EDeviceType.DT1_SMY133CAPRO:
                    return "SMY-CA PRO";

                case EDeviceType.DT1_BCPM233:
                    return "BCPM 233";

                // The text for DT1_BCPM134 carries a " G4" suffix that the member name does not
                // contain, while DT1_BCPM233 just above carries none.
                case EDeviceType.DT1_BCPM134:
                    return "BCPM 134 G4";

                // Members ending in G3 return the stem, the digits and " G3" as a separate word.
                // For example, DT1_SML133G3 gives "SML 133 G3" and DT1_SMV144G3 gives "SMV 144
                // G3". The run from here through DT1_SMZ134G3 follows this pattern without
                // exception.
                case EDeviceType.DT1_SML133G3:
                    return "SML 133 G3";

                case EDeviceType.DT1_SML134G3:
                    return "SML 134 G3";

                case EDeviceType.DT1_SMY133G3:
                    return "SMY 133 G3";

                case EDeviceType.DT1_SMY134G3:
                    return "SMY 134 G3";

                case EDeviceType.DT1_SMP133G3:
                    return "SMP 133 G3";

                case EDeviceType.DT1_SMP134G3:
                    return "SMP 134 G3";

                case EDeviceType.DT1_SMP144G3:
                    return "SMP 144 G3";

                case EDeviceType.DT1_SMV133G3:
                    return "SMV 133 G3";

                case EDeviceType.DT1_SMV134G3:
                    return "SMV 134 G3";

                case EDeviceType.DT1_SMV144G3:
                    return "SMV 144 G3";

                case EDeviceType.DT1_SMZ133G3:
                    return "SMZ 133 G3";

                case EDeviceType.DT1_SMZ134G3:
                    return "SMZ 134 G3";

                // The CA members ending in G3 place G3 after the CA and PRO words, so
                // DT1_SMY133G3CAPRO gives "SMY-CA PRO G3" with no digits.
                case EDeviceType.DT1_SMY133G3CA:
                    return "SMY-CA G3";

                case EDeviceType.DT1_SMY133G3CAPRO:
                    return "SMY-CA PRO G3";

                case EDeviceType.DT1_SMV133G4:
                    return "SMV 133 G4";

                case EDeviceType.DT1_ARTIQ_RTU7M_133:
                    return "ARTIQ RTU7M 233";

                case EDeviceType.DT1_SIMONXL:
                    return "SIMON XL";

                case EDeviceType.DT1_SMM133:
                    return "SMM 133";

                // DT1_KWZ5 returns its stem and digit with no space between them, unlike the
                // spaced texts of the SMK members that follow, such as "SMK 110" for DT1_SMK110.
                case EDeviceType.DT1_KWZ5:
                    return "KWZ5";

                case EDeviceType.DT1_SMK:
                    return "SMK";

                case EDeviceType.DT1_SMK110:
                    return "SMK 110";

                case EDeviceType.DT1_SMK130:
                    return "SMK 130";

                case EDeviceType.DT1_SMK101:
                    return "SMK 101";

                case EDeviceType.DT1_SMK103:
                    return "SMK 103";

                case EDeviceType.DT1_SMK111:
                    return "SMK 111";

                case EDeviceType.DT1_SMK133:
                    return "SMK 133";

                // DT1_SMKEFEN133 splits into three words, "SMK EFEN 133". A caller that splits the
                // result on spaces gets a different number of parts for different members.
                case EDeviceType.DT1_SMKEFEN133:
                    return "SMK EFEN 133";

                // The SMC, SMD and PA stems each appear with 118, 112 and 114, and each
                // stem-and-number pair is its own member. Each of these nine cases returns the
                // stem, a space and the number.
                case EDeviceType.DT1_SMC118:
                    return "SMC 118";

                case EDeviceType.DT1_SMD118:
                    return "SMD 118";

                case EDeviceType.DT1_PA118:
                    return "PA 118";

                case EDeviceType.DT1_SMC112:
                    return "SMC 112";

                case EDeviceType.DT1_SMD112:
                    return "SMD 112";

                case EDeviceType.DT1_PA112:
                    return "PA 112";

                case EDeviceType.DT1_SMC114:
                    return "SMC 114";

                case EDeviceType.DT1_SMD114:
                    return "SMD 114";

                case EDeviceType.DT1_PA114:
                    return "PA 114";

                // DT1_SMCRTU7M gives "SMC RTU7M", while DT1_SMCRTU7MH7 gives the same text
                // followed by " G3"; the H7 in the second member's name does not appear in its
                // text.
                case EDeviceType.DT1_SMCRTU7M:
                    return "SMC RTU7M";

                case EDeviceType.DT1_SMCRTU7MH7:
                    return "SMC RTU7M G3";

                // DT1_SMP_SMV, DT1_SMP_SMP and DT1_SMP_SMPQ each return only the part of the name
                // after DT1_SMP_.
                case EDeviceType.DT1_SMP_SMV:
                    return "SMV";

                case EDeviceType.DT1_SMP_SMP:
                    return "SMP";

                case EDeviceType.DT1_SMP_SMPQ:
                    return "SMPQ";

                // DT2_PA33 returns "PA 33", while DT1_PA33 near the top returns an empty string.
                // Two members with the same suffix but different prefixes therefore display
                // differently.
                case EDeviceType.DT2_PA33:
                    return "PA 33";

                // DT1_SMY and DT1_SMZ return their bare stems, whereas the combined member
                // DT1_SMY_SMZ near the top returns an empty string.
                case EDeviceType.DT1_SMY:
                    return "SMY";

                case EDeviceType.DT1_SMZ:
                    return "SMZ";

                case EDeviceType.DT1_SIMON_SG:
                    return "SIMON SG";

                case EDeviceType.DT1_SMC134G4:
                    return "SMC 134 G4";

                case EDeviceType.DT1_ARTIQ134G4:
                    return "ARTIQ 134 G4";

                case EDeviceType.DT1_SMCRTU7MG4:
                    return "SMC RTU7M G4";

                case EDeviceType.DT1_MIO:
                    return "MIO";

                case EDeviceType.DT1_SIMON_S:
                    return "SIMON S";

                case EDeviceType.DT1_EMUI:
                    return "EMUI";

                // The eight SIMONL and SIMONXL members combine a stem, the digits 34 or 44, and an
                // optional C, keeping the C attached to the digits. For example, DT1_SIMONXL34C
                // gives a text ending in "XL 34C".
                case EDeviceType.DT1_SIMONL44C:
                    return "SIMON L 44C";
                
                case EDeviceType.DT1_SIMONL34C:
                    return "SIMON L 34C";

                case EDeviceType.DT1_SIMONL34:
                    return "SIMON L 34";

                case EDeviceType.DT1_SIMONL44:
                    return "SIMON L 44";

                case EDeviceType.DT1_SIMONXL44C:
                    return "SIMON XL 44C";

                case EDeviceType.DT1_SIMONXL34C:
                    return "SIMON XL 34C";

                case EDeviceType.DT1_SIMONXL34:
                    return "SIMON XL 34";

                case EDeviceType.DT1_SIMONXL44:
                    return "SIMON XL 44";

                // DT2_SML_33, DT2_SMM_33 and DT2_SMN_33 return the stem, a space and 33.
                case EDeviceType.DT2_SML_33:
                    return "SML 33";

                case EDeviceType.DT2_SMM_33:
                    return "SMM 33";

                case EDeviceType.DT2_SMN_33:
                    return "SMN 33";

                // DT1_VIRTUAL returns its name without the DT1_ prefix. It is the last case before
                // the second region; region markers only fold code in an editor and have no effect
                // on matching.
                case EDeviceType.DT1_VIRTUAL:
                    return "VIRTUAL";
                #endregion

                #region type 2

                // DT2_SIMON_PLUS_IS0 and DT2_SIMON_PLUS_IS1 return longer texts with parenthesized
                // notes, unlike the short codes that make up most of this region.
                case EDeviceType.DT2_SIMON_PLUS_IS0:
                    return "A3000 (standart)";

                case EDeviceType.DT2_SIMON_PLUS_IS1:
                    return "A????? (simon PQ)";

                // Each DT2_N_ member returns only the digits after DT2_N_. For example, DT2_N_1312
                // gives "1312" and DT2_N_106 gives "106".
                case EDeviceType.DT2_N_314:
                    return "314";

                case EDeviceType.DT2_N_206:
                    return "206";

                case EDeviceType.DT2_N_214:
                    return "214";

                case EDeviceType.DT2_N_106:
                    return "106";

                case EDeviceType.DT2_N_114:
                    return "114";

                case EDeviceType.DT2_N_1312:
                    return "1312";

                case EDeviceType.DT2_N_1206:
                    return "1206";

                case EDeviceType.DT2_N_1214:
                    return "1214";

                case EDeviceType.DT2_N_1106:
                    return "1106";

                case EDeviceType.DT2_N_1114:
                    return "1114";

                case EDeviceType.DT2_N_1414:
                    return "1414";

                // In the D and K pairs, the 0 or 1 suffix chooses between two texts.
                // DT2_SIMON_PLUS_D0 gives an empty string and D1 gives "Disp"; K0 gives "232" and
                // K1 gives "USB".
                case EDeviceType.DT2_SIMON_PLUS_D0:
                    return "";

                case EDeviceType.DT2_SIMON_PLUS_D1:
                    return "Disp";

                case EDeviceType.DT2_SIMON_PLUS_K0:
                    return "232";

                case EDeviceType.DT2_SIMON_PLUS_K1:
                    return "USB";

                // The BRAVO 101S, 101W and 104W pairs copy their 0 or 1 suffix after a hyphen. The
                // 101W members show "101Wire", while the 104W members show only "104", so the W is
                // dropped in the second case.
                case EDeviceType.DT2_BRAVO_101S_0:
                    return "101-0";

                case EDeviceType.DT2_BRAVO_101S_1:
                    return "101-1";

                case EDeviceType.DT2_BRAVO_101W_0:
                    return "101Wire-0";

                case EDeviceType.DT2_BRAVO_101W_1:
                    return "101Wire-1";

                case EDeviceType.DT2_BRAVO_104W_0:
                    return "104-0";

                case EDeviceType.DT2_BRAVO_104W_1:
                    return "104-1";

                case EDeviceType.DT2_BRAVO_304:
                    return "304";

                // The 332 members append their suffix after a hyphen. The suffixes present are 0,
                // 1, 2, 4 and 8, so DT2_BRAVO_332_4 gives "332-4".
                case EDeviceType.DT2_BRAVO_332_0:
                    return "332-0";

                case EDeviceType.DT2_BRAVO_332_1:
                    return "332-1";

                case EDeviceType.DT2_BRAVO_332_2:
                    return "332-2";

                case EDeviceType.DT2_BRAVO_332_4:
                    return "332-4";

                case EDeviceType.DT2_BRAVO_332_8:
                    return "332-8";

                // Single letters such as "A" and "T" are reused across families: DT2_BRAVO_A and
                // DT2_SMP_A both give "A". A caller must keep the enum value to tell such results
                // apart.
                case EDeviceType.DT2_BRAVO_A:
                    return "A";

                case EDeviceType.DT2_BRAVO_PT100:
                    return "T";

                // DT2_BRAVO_D gives "Disp." with a period, which differs from the "Disp" returned
                // for DT2_SIMON_PLUS_D1, so a string comparison treats the two as different.
                case EDeviceType.DT2_BRAVO_D:
                    return "Disp.";

                case EDeviceType.DT2_S01:
                    return "S01";

                case EDeviceType.DT2_S02:
                    return "S02";

                case EDeviceType.DT2_SIMON_S_1:
                    return "SIMON S 1";

                case EDeviceType.DT2_EMU3:
                    return "EMU 3";

                case EDeviceType.DT2_EMI12:
                    return "EMI 12";

                // The EMU, EMS, EMA and EMI members ending in G4 add " G4" as a separate word.
                // DT2_EMIG4 also gains the 12 that its name lacks, giving the same stem as
                // DT2_EMI12 followed by " G4".
                case EDeviceType.DT2_EMU3G4:
                    return "EMU 3 G4";

                case EDeviceType.DT2_EMS3G4:
                    return "EMS 3 G4";

                case EDeviceType.DT2_EMA3G4:
                    return "EMA 3 G4";

                case EDeviceType.DT2_EMIG4:
                    return "EMI 12 G4";

                // DT2_M_44N and DT2_M_44 both give "44", and DT2_M_33N and DT2_M_33 both give
                // "33". The N variant cannot be seen in the text.
                case EDeviceType.DT2_M_44N:
                    return "44";

                case EDeviceType.DT2_M_33N:
                    return "33";

                case EDeviceType.DT2_M_44:
                    return "44"; // Model Mio7_33/44

                case EDeviceType.DT2_M_33:
                    return "33"; // Model Mio7_33/44

                case EDeviceType.DT2_4410:
                    return "MIO 4410";

                case EDeviceType.DT2_4000:
                    return "MIO 4000";

                case EDeviceType.DT2_M_KATKA12:
                    return "KATKA 12";

                // The DT2_M_ four-digit members mostly return their digits, but the ones ending in
                // 03 show the 00 form. DT2_M_2403 gives "2400", DT2_M_2103 gives "2100" and
                // DT2_M_2203 gives "2200", the same texts as DT2_M_2400, DT2_M_2100 and
                // DT2_M_2200.
                case EDeviceType.DT2_M_2700:
                    return "2700";

                case EDeviceType.DT2_M_2600:
                    return "2600";

                case EDeviceType.DT2_M_2500:
                    return "2500";

                case EDeviceType.DT2_M_2400:
                    return "2400";

                case EDeviceType.DT2_M_2403:
                    return "2400";

                case EDeviceType.DT2_M_2103:
                    return "2100";

                case EDeviceType.DT2_M_2203:
                    return "2200";

                case EDeviceType.DT2_M_2300:
                    return "2300";

                case EDeviceType.DT2_M_2200:
                    return "2200";

                case EDeviceType.DT2_M_2100:
                    return "2100";

                case EDeviceType.DT2_M_2000:
                    return "2000";

                // The plain two-digit members prefix R and keep the leading zero, so DT2_M_07
                // gives "R07". The T members drop it, so DT2_M_07T gives "T7". The mixed members
                // put T first: DT2_M_7R9T gives "T9R7".
                case EDeviceType.DT2_M_07:
                    return "R07";

                case EDeviceType.DT2_M_09:
                    return "R09";

                case EDeviceType.DT2_M_13:
                    return "R13";

                case EDeviceType.DT2_M_16:
                    return "R16";

                case EDeviceType.DT2_M_18:
                    return "R18";

                case EDeviceType.DT2_M_7R9T:
                    return "T9R7";

                case EDeviceType.DT2_M_9R9T:
                    return "T9R9";

                case EDeviceType.DT2_M_07T:
                    return "T7";

                case EDeviceType.DT2_M_09T:
                    return "T9";

                case EDeviceType.DT2_M_16T:
                    return "T16";

                case EDeviceType.DT2_M_18T:
                    return "T18";

                // These five members return exactly the part of the name after DT2_M_, so
                // DT2_M_T18R6 gives "T18R6", with T and R in the same order as in the name.
                case EDeviceType.DT2_M_R15:
                    return "R15";

                case EDeviceType.DT2_M_R24:
                    return "R24";

                case EDeviceType.DT2_M_T24:
                    return "T24";

                case EDeviceType.DT2_M_T9R15:
                    return "T9R15";

                case EDeviceType.DT2_M_T18R6:
                    return "T18R6";

                case EDeviceType.DT2_SMP_RR:
                    return "RR";

                case EDeviceType.DT2_SMP_II:
                    return "II";

                case EDeviceType.DT2_SMP_RI:
                    return "RI";

                case EDeviceType.DT2_SMP_A:
                    return "A";

                case EDeviceType.DT2_SMP_T:
                    return "T";

                // DT2_SMP_485 and DT2_SMP_4852 both give "485", and the same holds for ETH and
                // ETH2, Wifi and Wifi2, and 232 and 2322. The trailing 2 in each second name only
                // separates the enum values.
                case EDeviceType.DT2_SMP_485:
                    return "485";

                case EDeviceType.DT2_SMP_4852:
                    return "485";

                case EDeviceType.DT2_SMP_ETH:
                    return "ETH";

                case EDeviceType.DT2_SMP_ETH2:
                    return "ETH";

                case EDeviceType.DT2_SMP_Wifi:
                    return "Wifi";

                case EDeviceType.DT2_SMP_Wifi2:
                    return "Wifi";

                case EDeviceType.DT2_SMP_232:
                    return "232";

                case EDeviceType.DT2_SMP_2322:
                    return "232";

                // DT2_SMP_SMP_PLUS is one of the few texts here with parentheses and an inner
                // space, giving "(VE) PLUS".
                case EDeviceType.DT2_SMP_SMP_PLUS:
                    return "(VE) PLUS";

                case EDeviceType.DT2_SMP_L:
                    return "L";

                case EDeviceType.DT2_SMP_U:
                    return "U";

                // DT2_SMP_N1, DT2_SMP_N2 and DT2_SMP_N3 all give "N", so the digit in the name is
                // lost in the text.
                case EDeviceType.DT2_SMP_N1:
                    return "N";

                case EDeviceType.DT2_SMP_R:
                    return "R";

                case EDeviceType.DT2_SMP_I:
                    return "I";

                case EDeviceType.DT2_SMP_N2:
                    return "N";

                case EDeviceType.DT2_SMP_B:
                    return "B";

                case EDeviceType.DT2_SMP_D:
                    return "D";

                case EDeviceType.DT2_SMP_M:
                    return "M";

                case EDeviceType.DT2_SMP_C:
                    return "C";

                case EDeviceType.DT2_SMP_N3:
                    return "N";

                // The SMY and SMZ groups share the texts "33", "33T", "33R", "33RT", "CAN", "485"
                // and "232". Only the enum value shows which group a result belongs to.
                case EDeviceType.DT2_SMY_33:
                    return "33";

                case EDeviceType.DT2_SMY_33T:
                    return "33T";

                case EDeviceType.DT2_SMY_33R:
                    return "33R";

                case EDeviceType.DT2_SMY_33RT:
                    return "33RT";

                case EDeviceType.DT2_SMY_CAN:
                    return "CAN";

                case EDeviceType.DT2_SMY_485:
                    return "485";

                case EDeviceType.DT2_SMY_232:
                    return "232";

                case EDeviceType.DT2_SMZ_33:
                    return "33";

                case EDeviceType.DT2_SMZ_33T:
                    return "33T";

                case EDeviceType.DT2_SMZ_33R:
                    return "33R";

                case EDeviceType.DT2_SMZ_33RT:
                    return "33RT";

                // Only the SMZ group has the E variants. Each returns its name after DT2_SMZ_, so
                // DT2_SMZ_33ERA gives "33ERA".
                case EDeviceType.DT2_SMZ_33E:
                    return "33E";

                case EDeviceType.DT2_SMZ_33ER:
                    return "33ER";

                case EDeviceType.DT2_SMZ_33ERT:
                    return "33ERT";

                case EDeviceType.DT2_SMZ_33ERA:
                    return "33ERA";

                case EDeviceType.DT2_SMZ_CAN:
                    return "CAN";

                case EDeviceType.DT2_SMZ_485:
                    return "485";

                case EDeviceType.DT2_SMZ_232:
                    return "232";

                case EDeviceType.DT5_HDO:
                    return "HDO";


                // DT5_MOD_NP gives an empty string, while its neighbours DT5_MOD_N, BX, SYNC and
                // GPS return their name after DT5_MOD_.
                case EDeviceType.DT5_MOD_NP:
                    return "";

                case EDeviceType.DT5_MOD_N:
                    return "N";

                case EDeviceType.DT5_MOD_BX:
                    return "BX";

                case EDeviceType.DT5_MOD_SYNC:
                    return "SYNC";

                case EDeviceType.DT5_MOD_GPS:
                    return "GPS";

                // The DT5_SMC_ number members return the digits from the name with no padding, so
                // DT5_SMC_5 gives "5". Compare DT2_M_IN_5, which gives "005", and DT2_SML_S5,
                // which gives " S005".
                case EDeviceType.DT5_SMC_5:
                    return "5";

                case EDeviceType.DT5_SMC_15:
                    return "15";

                case EDeviceType.DT5_SMC_25:
                    return "25";

                case EDeviceType.DT5_SMC_35:
                    return "35";

                case EDeviceType.DT5_SMC_50:
                    return "50";

                case EDeviceType.DT5_SMC_75:
                    return "75";

                case EDeviceType.DT5_SMC_100:
                    return "100";

                case EDeviceType.DT5_SMC_150:
                    return "150";

                case EDeviceType.DT5_SMC_200:
                    return "200";

                case EDeviceType.DT5_SMC_250:
                    return "250";

                case EDeviceType.DT5_SMC_300:
                    return "300";

                case EDeviceType.DT5_SMC_400:
                    return "400";

                case EDeviceType.DT5_SMC_500:
                    return "500";

                case EDeviceType.DT5_SMC_600:
                    return "600";

                // DT5_SMC_NON gives "NOCT", the same text as DT2_M_IN_NON further down.
                case EDeviceType.DT5_SMC_NON:
                    return "NOCT";

                case EDeviceType.DT5_SMC_P:
                    return "P";

                case EDeviceType.DT5_SMC_S:
                    return "S";

                // These texts use a slash form with a unit. DT5_SMC_X5A gives "X/5A" and
                // DT5_SMC_20MA gives "X/20mA", with the unit letters in mixed case rather than the
                // upper case of the member name.
                case EDeviceType.DT5_SMC_20MA:
                    return "X/20mA";

                case EDeviceType.DT5_SMC_100MA:
                    return "X/100mA";

                // DT5_SMC_FLEX gives a text that does not contain FLEX, while DT2_M_IN_FLEX later
                // gives "FLEX". The two members with the FLEX suffix display differently.
                case EDeviceType.DT5_SMC_FLEX:
                    return "SPQ-I";

                case EDeviceType.DT5_SMC_X5A:
                    return "X/5A";

                case EDeviceType.DT5_SMC_X1A:
                    return "X/1A";

                case EDeviceType.DT5_SMC_RCM:
                    return "RCM";

                case EDeviceType.DT5_SMP_100:
                    return "100";

                case EDeviceType.DT5_SMP_400:
                    return "400";

                case EDeviceType.DT5_SMP_L:
                    return "L";

                case EDeviceType.DT5_SMP_U:
                    return "U";

                // DT5_SMP_N1, N2 and N3 all give "N". DT5_SMP_NormalCT gives "X/5A", the same text
                // as DT5_SMC_X5A and DT2_M_IN_X5A.
                case EDeviceType.DT5_SMP_N1:
                    return "N";

                case EDeviceType.DT5_SMP_N2:
                    return "N";

                case EDeviceType.DT5_SMP_N3:
                    return "N";

                case EDeviceType.DT5_SMP_NormalCT:
                    return "X/5A";

                case EDeviceType.DT5_SMP_F:
                    return "F";

                // The DT5_SMP_S and DT5_SMP_P members keep the letter and a three-digit
                // zero-padded number exactly as in the name, so DT5_SMP_S005 gives "S005". Here
                // the P series stops at P300, while the DT2_SML_ P series goes up to P600.
                case EDeviceType.DT5_SMP_S005:
                    return "S005";

                case EDeviceType.DT5_SMP_S025:
                    return "S025";

                case EDeviceType.DT5_SMP_S050:
                    return "S050";

                case EDeviceType.DT5_SMP_S075:
                    return "S075";

                case EDeviceType.DT5_SMP_S100:
                    return "S100";

                case EDeviceType.DT5_SMP_S150:
                    return "S150";

                case EDeviceType.DT5_SMP_S200:
                    return "S200";

                case EDeviceType.DT5_SMP_S250:
                    return "S250";

                case EDeviceType.DT5_SMP_S300:
                    return "S300";

                case EDeviceType.DT5_SMP_S400:
                    return "S400";

                case EDeviceType.DT5_SMP_S500:
                    return "S500";

                case EDeviceType.DT5_SMP_S600:
                    return "S600";

                case EDeviceType.DT5_SMP_P005:
                    return "P005";

                case EDeviceType.DT5_SMP_P025:
                    return "P025";

                case EDeviceType.DT5_SMP_P050:
                    return "P050";

                case EDeviceType.DT5_SMP_P075:
                    return "P075";

                case EDeviceType.DT5_SMP_P100:
                    return "P100";

                case EDeviceType.DT5_SMP_P150:
                    return "P150";

                case EDeviceType.DT5_SMP_P200:
                    return "P200";

                case EDeviceType.DT5_SMP_P250:
                    return "P250";

                case EDeviceType.DT5_SMP_P300:
                    return "P300";

                // DT5_SMP_MINUS gives "EM", which is also the text of DT2_M_COM_EM, so the two
                // cannot be told apart by text.
                case EDeviceType.DT5_SMP_MINUS:
                    return "EM";

                // DT2_M_DEV_N1 through DT2_M_DEV_N4 all give "N", while DT2_M_DEV_NN1 gives an
                // empty string.
                case EDeviceType.DT2_M_DEV_N1:
                    return "N";

                case EDeviceType.DT2_M_DEV_N2:
                    return "N";

                case EDeviceType.DT2_M_DEV_N3:
                    return "N";

                case EDeviceType.DT2_M_DEV_N4:
                    return "N";

                case EDeviceType.DT2_M_DEV_NN1:
                    return "";

                case EDeviceType.DT2_M_DEV_U:
                    return "U";

                case EDeviceType.DT2_M_DEV_L:
                    return "L";

                case EDeviceType.DT2_M_DEV_H:
                    return "H";

                case EDeviceType.DT2_M_DEV_S:
                    return "S";

                case EDeviceType.DT2_M_DEV_M:
                    return "M";

                case EDeviceType.DT2_M_DEV_SM:
                    return "SM";

                case EDeviceType.DT2_M_DEV_5:
                    return "5";

                case EDeviceType.DT2_M_DEV_UC:
                    return "UC";

                case EDeviceType.DT2_M_DEV_SC:
                    return "SC";

                case EDeviceType.DT2_M_DEV_LC:
                    return "LC";

                case EDeviceType.DT2_M_DEV_HC:
                    return "HC";

                case EDeviceType.DT2_M_DEV_UP:
                    return "UP";

                case EDeviceType.DT2_M_DEV_SP:
                    return "SP";

                case EDeviceType.DT2_M_DEV_LP:
                    return "LP";

                // The DEV number members return their digits as they stand. DT2_M_DEV_325V3 is the
                // exception: it gives "3.25/V3", with a dot and a slash that do not appear in the
                // member name.
                case EDeviceType.DT2_M_DEV_400:
                    return "400";

                case EDeviceType.DT2_M_DEV_230:
                    return "230";

                case EDeviceType.DT2_M_DEV_100:
                    return "100";

                case EDeviceType.DT2_M_DEV_325V3:
                    return "3.25/V3";

                case EDeviceType.DT2_M_DEV_10:
                    return "10";

                case EDeviceType.DT2_M_D:
                    return "D";

                case EDeviceType.DT2_M_S:
                    return "S";

                case EDeviceType.DT2_M_E:
                    return "E";

                case EDeviceType.DT2_M_H:
                    return "H";

                case EDeviceType.DT2_M_U:
                    return "U";

                // The count members return the name part after DT2_M_. The digits 0, 1, 2, 3, 4, 6
                // and 12 are combined with C, L or V, so DT2_M_6L gives "6L". DT2_M_12K is the
                // exception and gives the longer "12Kvar".
                case EDeviceType.DT2_M_1P:
                    return "1P";

                case EDeviceType.DT2_M_3P:
                    return "3P";

                case EDeviceType.DT2_M_0C:
                    return "0C";

                case EDeviceType.DT2_M_1C:
                    return "1C";

                case EDeviceType.DT2_M_2C:
                    return "2C";

                case EDeviceType.DT2_M_3C:
                    return "3C";

                case EDeviceType.DT2_M_4C:
                    return "4C";

                case EDeviceType.DT2_M_6C:
                    return "6C";

                case EDeviceType.DT2_M_12C:
                    return "12C";

                case EDeviceType.DT2_M_0L:
                    return "0L";

                case EDeviceType.DT2_M_1L:
                    return "1L";

                case EDeviceType.DT2_M_2L:
                    return "2L";

                case EDeviceType.DT2_M_3L:
                    return "3L";

                case EDeviceType.DT2_M_4L:
                    return "4L";

                case EDeviceType.DT2_M_6L:
                    return "6L";

                case EDeviceType.DT2_M_12L:
                    return "12L";

                case EDeviceType.DT2_M_0V:
                    return "0V";

                case EDeviceType.DT2_M_1V:
                    return "1V";

                case EDeviceType.DT2_M_2V:
                    return "2V";

                case EDeviceType.DT2_M_3V:
                    return "3V";

                case EDeviceType.DT2_M_4V:
                    return "4V";

                case EDeviceType.DT2_M_6V:
                    return "6V";

                case EDeviceType.DT2_M_12V:
                    return "12V";

                case EDeviceType.DT2_M_12K:
                    return "12Kvar";

                // The TL members return texts with extra detail. DT2_M_TL_T and DT2_M_TL_TL carry
                // a parenthesized note, while DT2_M_TL_L gives "NAND" rather than "L".
                case EDeviceType.DT2_M_TL_T:
                    return "T (RTC)";

                case EDeviceType.DT2_M_TL_L:
                    return "NAND";

                case EDeviceType.DT2_M_TL_TL:
                    return "L (RTC + NAND)";

                // DT2_M_COM_N and DT2_M_COM_N1 both give "N", and DT2_M_COM_NON later gives an
                // empty string.
                case EDeviceType.DT2_M_COM_N:
                    return "N";

                case EDeviceType.DT2_M_COM_N1:
                    return "N";

                case EDeviceType.DT2_M_COM_NM:
                    return "NM";

                case EDeviceType.DT2_M_COM_LB:
                    return "LB";

                case EDeviceType.DT2_M_COM_4:
                    return "4";

                case EDeviceType.DT2_M_COM_44:
                    return "44";

                case EDeviceType.DT2_M_COM_4T:
                    return "4T";

                case EDeviceType.DT2_M_COM_E:
                    return "E";

                case EDeviceType.DT2_M_COM_EE:
                    return "EE";

                case EDeviceType.DT2_M_COM_E4:
                    return "E4";

                case EDeviceType.DT2_M_COM_ET:
                    return "ET";

                case EDeviceType.DT2_M_COM_EM:
                    return "EM";

                case EDeviceType.DT2_M_COM_M:
                    return "M";

                case EDeviceType.DT2_M_COM_M4:
                    return "M4";

                case EDeviceType.DT2_M_COM_C:
                    return "C";

                case EDeviceType.DT2_M_COM_U:
                    return "U";

                case EDeviceType.DT2_M_COM_U4:
                    return "U4";

                case EDeviceType.DT2_M_COM_W:
                    return "W";

                case EDeviceType.DT2_M_COM_W4:
                    return "W4";

                case EDeviceType.DT2_M_COM_X4:
                    return "X4";

                // DT2_M_COM__LB, with a double underscore, and DT2_M_COM_LB both give "LB", so
                // these two enum values share one text.
                case EDeviceType.DT2_M_COM__LB:
                    return "LB";

                case EDeviceType.DT2_M_COM_LBE:
                    return "LBE";

                case EDeviceType.DT2_M_COM_LB4:
                    return "LB4";

                case EDeviceType.DT2_M_COM_EE4:
                    return "EE4";

                case EDeviceType.DT2_M_COM_LBEE:
                    return "LBEE";

                case EDeviceType.DT2_M_COM_LBEE4:
                    return "LBEE4";

                case EDeviceType.DT2_M_COM_LBEEM:
                    return "LBEEM";

                case EDeviceType.DT2_M_COM_LBE4:
                    return "LBE4";

                case EDeviceType.DT2_M_COM_LBG:
                    return "LBG";

                case EDeviceType.DT2_M_COM_EEM:
                    return "EEM";

                case EDeviceType.DT2_M_COM_C4:
                    return "C4";

                case EDeviceType.DT2_M_COM_A:
                    return "A";

                case EDeviceType.DT2_M_COM_A4:
                    return "A4";

                case EDeviceType.DT2_M_COM_LBA:
                    return "LBA";

                case EDeviceType.DT2_M_COM_LBA4:
                    return "LBA4";

                case EDeviceType.DT2_M_COM_EX:
                    return "EX";

                case EDeviceType.DT2_M_COM_EEWU:
                    return "EEWU";

                case EDeviceType.DT2_M_COM_NON:
                    return "";

                case EDeviceType.DT2_M_COM_SD:
                    return "SD";

                // DT2_M_COM_W2 gives "W", the same as DT2_M_COM_W; the 2 in the name does not
                // reach the text.
                case EDeviceType.DT2_M_COM_W2:
                    return "W";

                // DT2_M_OUT_N1 through DT2_M_OUT_N3 all give "N". Most other OUT members up to
                // AAVT return the name part after DT2_M_OUT_.
                case EDeviceType.DT2_M_OUT_N1:
                    return "N";

                case EDeviceType.DT2_M_OUT_N2:
                    return "N";

                case EDeviceType.DT2_M_OUT_N3:
                    return "N";

                case EDeviceType.DT2_M_OUT_RR:
                    return "RR";

                case EDeviceType.DT2_M_OUT_RI:
                    return "RI";

                case EDeviceType.DT2_M_OUT_II:
                    return "II";

                case EDeviceType.DT2_M_OUT_V:
                    return "V";

                case EDeviceType.DT2_M_OUT_W:
                    return "W";

                case EDeviceType.DT2_M_OUT_F:
                    return "F";

                case EDeviceType.DT2_M_OUT_RV:
                    return "RV";

                case EDeviceType.DT2_M_OUT_A:
                    return "A";

                case EDeviceType.DT2_M_OUT_AA:
                    return "AA";

                case EDeviceType.DT2_M_OUT_AT:
                    return "AT";

                case EDeviceType.DT2_M_OUT_T:
                    return "T";

                case EDeviceType.DT2_M_OUT_RXI:
                    return "RXI";

                case EDeviceType.DT2_M_OUT_DT:
                    return "DT";

                case EDeviceType.DT2_M_OUT_VT:
                    return "VT";

                case EDeviceType.DT2_M_OUT_OIT:
                    return "OIT";

                case EDeviceType.DT2_M_OUT_OI:
                    return "OI";

                case EDeviceType.DT2_M_OUT_AAOIT:
                    return "AAOIT";

                case EDeviceType.DT2_M_OUT_AAV:
                    return "AAV";

                case EDeviceType.DT2_M_OUT_AAOI:
                    return "AAOI";

                case EDeviceType.DT2_M_OUT_AAVT:
                    return "AAVT";

                // In the OUT members the trailing digit is dropped. DT2_M_OUT_FF gives "F", R1 and
                // R2 give "R", A1, A2 and A3 give "A", and T1 and T2 give "T". Each of these
                // shares its text with a member that has no digit.
                case EDeviceType.DT2_M_OUT_FF:
                    return "F";

                case EDeviceType.DT2_M_OUT_R1:
                    return "R";

                case EDeviceType.DT2_M_OUT_I1:
                    return "I";

                case EDeviceType.DT2_M_OUT_A1:
                    return "A";

                case EDeviceType.DT2_M_OUT_T1:
                    return "T";

                case EDeviceType.DT2_M_OUT_O:
                    return "O";

                case EDeviceType.DT2_M_OUT_R2:
                    return "R";

                case EDeviceType.DT2_M_OUT_I2:
                    return "I";

                case EDeviceType.DT2_M_OUT_A2:
                    return "A";

                case EDeviceType.DT2_M_OUT_T2:
                    return "T";

                case EDeviceType.DT2_M_OUT_A3:
                    return "A";

                case EDeviceType.DT2_M_OUT_B2:
                    return "B";

                case EDeviceType.DT2_M_OUT_D2:
                    return "D";

                case EDeviceType.DT2_M_OUT_M2:
                    return "M";

                case EDeviceType.DT2_M_OUT_DP:
                    return "DP";

                case EDeviceType.DT2_M_OUT_DA:
                    return "DA";

                case EDeviceType.DT2_M_OUT_DS:
                    return "DS";

                // The members ending in 3 from E3 through G3 return only their letter, so
                // DT2_M_OUT_Z3 gives "Z".
                case EDeviceType.DT2_M_OUT_E3:
                    return "E";

                case EDeviceType.DT2_M_OUT_W3:
                    return "W";

                case EDeviceType.DT2_M_OUT_U3:
                    return "U";

                case EDeviceType.DT2_M_OUT_Z3:
                    return "Z";

                case EDeviceType.DT2_M_OUT_G3:
                    return "G";


                // DT2_M_IN_N1 and DT2_M_IN_N2 both give an empty string, distinct from the "N/A"
                // returned for members that have no case.
                case EDeviceType.DT2_M_IN_N1:
                    return "";

                case EDeviceType.DT2_M_IN_X5A:
                    return "X/5A";

                case EDeviceType.DT2_M_IN_X1A:
                    return "X/1A";

                case EDeviceType.DT2_M_IN_P:
                    return "P";

                case EDeviceType.DT2_M_IN_S:
                    return "S";

                case EDeviceType.DT2_M_IN_100MA:
                    return "X/100mA";

                case EDeviceType.DT2_M_IN_333mV:
                    return "X/333mV";

                case EDeviceType.DT2_M_IN_225mV:
                    return "X/225mV";

                case EDeviceType.DT2_M_IN_X10V:
                    return "X/10V";

                // The IN members from 012 to 060 keep the three digits of the name, and M12 and
                // M24 keep the letter, so DT2_M_IN_036 gives "036".
                case EDeviceType.DT2_M_IN_012:
                    return "012";

                case EDeviceType.DT2_M_IN_024:
                    return "024";

                case EDeviceType.DT2_M_IN_036:
                    return "036";

                case EDeviceType.DT2_M_IN_048:
                    return "048";

                case EDeviceType.DT2_M_IN_060:
                    return "060";

                case EDeviceType.DT2_M_IN_M12:
                    return "M12";

                case EDeviceType.DT2_M_IN_M24:
                    return "M24";

                case EDeviceType.DT2_M_IN_SIX:
                    return "SIX";

                case EDeviceType.DT2_M_IN_ISI:
                    return "ISI";

                case EDeviceType.DT2_M_IN_N2:
                    return "";

                // The IN number members zero-pad to three digits: DT2_M_IN_5 gives "005",
                // DT2_M_IN_15 gives "015" and DT2_M_IN_100 gives "100". Numbers of three digits or
                // more are unchanged.
                case EDeviceType.DT2_M_IN_5:
                    return "005";

                case EDeviceType.DT2_M_IN_15:
                    return "015";

                case EDeviceType.DT2_M_IN_25:
                    return "025";

                case EDeviceType.DT2_M_IN_35:
                    return "035";

                case EDeviceType.DT2_M_IN_50:
                    return "050";

                case EDeviceType.DT2_M_IN_75:
                    return "075";

                case EDeviceType.DT2_M_IN_100:
                    return "100";

                case EDeviceType.DT2_M_IN_150:
                    return "150";

                case EDeviceType.DT2_M_IN_200:
                    return "200";

                case EDeviceType.DT2_M_IN_250:
                    return "250";

                case EDeviceType.DT2_M_IN_300:
                    return "300";

                case EDeviceType.DT2_M_IN_400:
                    return "400";

                case EDeviceType.DT2_M_IN_500:
                    return "500";

                case EDeviceType.DT2_M_IN_600:
                    return "600";

                case EDeviceType.DT2_M_IN_NON:
                    return "NOCT";

                case EDeviceType.DT2_M_IN_RCM:
                    return "RCM";

                // DT2_M_IN_4V, H1A and H5A use the slash form, so DT2_M_IN_H1A gives "H/1A".
                // DT2_M_IN_H20A gives "H20A" without a slash.
                case EDeviceType.DT2_M_IN_4V:
                    return "X/4V";

                case EDeviceType.DT2_M_IN_H1A:
                    return "H/1A";

                case EDeviceType.DT2_M_IN_H5A:
                    return "H/5A";

                case EDeviceType.DT2_M_IN_H20A:
                    return "H20A";

                // DT2_M_IN_5RCM gives "RCM", the same as DT2_M_IN_RCM, so the 5 in the name is not
                // shown.
                case EDeviceType.DT2_M_IN_5RCM:
                    return "RCM";

                case EDeviceType.DT2_M_IN_FLEX:
                    return "FLEX";

                case EDeviceType.DT2_M_IN_HALL:
                    return "HALL";

                case EDeviceType.DT2_M_IN_SIXL:
                    return "SIXL";

                #endregion

                #region type 7

                // NRC
                case EDeviceType.DT1_NRC:
                    // The NRC members return their name without the DT1_ or DT2_ prefix, with the
                    // underscore between the numbers turned into a hyphen, so DT2_NRC86_07 gives
                    // "NRC86-07".
                    return "NRC";

                case EDeviceType.DT2_NRC86_85:
                    return "NRC86-85";

                case EDeviceType.DT2_NRC86_07:
                    return "NRC86-07";

                // SMC
                case EDeviceType.DT2_SMC_33:
                    // The DT2_SMC_ and DT2_PA_ members insert a space before the number, so
                    // DT2_PA_144 gives "PA 144". DT2_SMC_11_C adds C as a third word.
                    return "SMC 33";

                case EDeviceType.DT2_SMC_11:
                    return "SMC 11";

                case EDeviceType.DT2_SMC_11_C:
                    return "SMC 11 C";

                case EDeviceType.DT2_SMC_144:
                    return "SMC 144";

                case EDeviceType.DT2_PA_144:
                    return "PA 144";

                case EDeviceType.DT2_SMC_133:
                    return "SMC 133";

                case EDeviceType.DT2_PA_133:
                    return "PA 133";

                // The DT2_SMC1133_ interface members give "485", "232", "ETH" and "WIFI", texts
                // that repeat ones used by the SMP, SMY and SMZ groups, apart from the letter case
                // of "WIFI".
                case EDeviceType.DT2_SMC1133_485:
                    return "485";

                case EDeviceType.DT2_SMC1133_232:
                    return "232";

                case EDeviceType.DT2_SMC1133_ETH:
                    return "ETH";

                case EDeviceType.DT2_SMC1133_WIFI:
                    return "WIFI";

                // SMCA
                case EDeviceType.DT1_SMCA:
                    // DT1_SMCA gives "SMC A", which splits the name with a space, while DT1_SMD
                    // just below gives its bare stem.
                    return "SMC A";

                case EDeviceType.DT1_SMD:
                    return "SMD";

                case EDeviceType.DT2_SMC_D:
                    return "D";

                case EDeviceType.DT2_SMC_U:
                    return "U";

                case EDeviceType.DT2_SMC_Z:
                    return "Z";

                // The DT5_SMC_ letter members return their suffix in upper case, so DT5_SMC_Di
                // gives "DI". DT5_SMC_RR, RI and II repeat texts used by the DT2_M_OUT_ members.
                case EDeviceType.DT5_SMC_RR:
                    return "RR";

                case EDeviceType.DT5_SMC_RI:
                    return "RI";

                case EDeviceType.DT5_SMC_II:
                    return "II";

                case EDeviceType.DT5_SMC_AI:
                    return "AI";

                case EDeviceType.DT5_SMC_AOAI:
                    return "AOAI";

                case EDeviceType.DT5_SMC_AOTI:
                    return "AOTI";

                case EDeviceType.DT5_SMC_Di:
                    return "DI";

                // KWZ
                case EDeviceType.DT2_KWZ:
                    // The KWZ groups return only the final code of each name.
                    // DT2_KWZ_TRIDA_PRESNOSTI_05 gives "05", keeping the leading zero, and
                    // DT2_KWZ_MERENI_PQ_C gives "C".
                    return "KWZ";

                case EDeviceType.DT2_KWZ_MERENI_1:
                    return "1";

                case EDeviceType.DT2_KWZ_MERENI_2:
                    return "2";

                case EDeviceType.DT2_KWZ_MERENI_3:
                    return "3";

                case EDeviceType.DT2_KWZ_MERENI_4:
                    return "4";

                case EDeviceType.DT2_KWZ_TRIDA_PRESNOSTI_05:
                    return "05";

                case EDeviceType.DT2_KWZ_TRIDA_PRESNOSTI_10:
                    return "10";

                case EDeviceType.DT2_KWZ_TRIDA_PRESNOSTI_20:
                    return "20";

                case EDeviceType.DT2_KWZ_MERENI_PQ_A:
                    return "A";

                case EDeviceType.DT2_KWZ_MERENI_PQ_R:
                    return "R";

                case EDeviceType.DT2_KWZ_MERENI_PQ_C:
                    return "C";

                case EDeviceType.DT2_KWZ_KOMUNIKACE_S:
                    return "S";

                case EDeviceType.DT2_KWZ_KOMUNIKACE_P:
                    return "P";

                case EDeviceType.DT2_KWZ_KOMUNIKACE_M:
                    return "M";

                case EDeviceType.DT2_KWZ_KOMUNIKACE_E:
                    return "E";

                // The VSTUPU and VYSTUPU groups both give "0" to "3", and these digits also match
                // the texts of the MERENI members, so only the enum value shows which group a
                // digit came from.
                case EDeviceType.DT2_KWZ_VSTUPU_0:
                    return "0";

                case EDeviceType.DT2_KWZ_VSTUPU_1:
                    return "1";

                case EDeviceType.DT2_KWZ_VSTUPU_2:
                    return "2";

                case EDeviceType.DT2_KWZ_VSTUPU_3:
                    return "3";

                case EDeviceType.DT2_KWZ_VYSTUPU_0:
                    return "0";

                case EDeviceType.DT2_KWZ_VYSTUPU_1:
                    return "1";

                case EDeviceType.DT2_KWZ_VYSTUPU_2:
                    return "2";

                case EDeviceType.DT2_KWZ_VYSTUPU_3:
                    return "3";

                // DT2_ZPA and DT2_NZR give their names, while DT1_ZPA and DT1_NZR near the top
                // give empty strings. The prefix decides whether text appears.
                case EDeviceType.DT2_KWZ_KMBa:
                    return "KMBa";

                case EDeviceType.DT2_Universal:
                    return "Universal";

                case EDeviceType.DT2_ZPA:
                    return "ZPA";

                case EDeviceType.DT2_NZR:
                    return "NZR";

                // DT2_MBUS_QUADETOR returns only the part after DT2_MBUS_. DT2_REST returns its
                // name without the prefix.
                case EDeviceType.DT2_MBUS_QUADETOR:
                    return "QUADETOR";

                case EDeviceType.DT2_REST:
                    return "REST";

                #endregion

                #region DT3

                // All three DT3 class members give an empty string, so none of them has visible
                // text.
                case EDeviceType.DT3_CLASS_SMP:
                    return "";

                case EDeviceType.DT3_CLASS_SIMON:
                    return "";

                case EDeviceType.DT3_CLASS_JALTARO:
                    return "";

                #endregion

                #region G3

                // DT8_G3 and DT8_G4 return only their suffix. DT6_MOD_G3 further down gives the
                // same "G3".
                case EDeviceType.DT8_G3:
                    return "G3";

                case EDeviceType.DT8_G4:
                    return "G4";

                #endregion

                #region SML

                // Every DT2_SML_ text from here down to P600 begins with a space. The texts are
                // one character longer than their DT5 counterparts, and a caller that trims or
                // compares them must allow for that space.
                case EDeviceType.DT2_SML_100:
                    return " 100";

                case EDeviceType.DT2_SML_400:
                    return " 400";

                case EDeviceType.DT2_SML_230:
                    return " 230";

                case EDeviceType.DT2_SML_X1:
                    return " X/1A";

                case EDeviceType.DT2_SML_X5:
                    return " X/5A";

                #endregion

                // The S members pad the number to three digits after the leading space, so
                // DT2_SML_S5 gives " S005", five characters long, and DT2_SML_S600 gives " S600".
                case EDeviceType.DT2_SML_S5:
                    return " S005";

                case EDeviceType.DT2_SML_S15:
                    return " S015";

                case EDeviceType.DT2_SML_S25:
                    return " S025";

                case EDeviceType.DT2_SML_S35:
                    return " S035";

                case EDeviceType.DT2_SML_S50:
                    return " S050";

                case EDeviceType.DT2_SML_S75:
                    return " S075";

                case EDeviceType.DT2_SML_S100:
                    return " S100";

                case EDeviceType.DT2_SML_S150:
                    return " S150";

                case EDeviceType.DT2_SML_S200:
                    return " S200";

                case EDeviceType.DT2_SML_S250:
                    return " S250";

                case EDeviceType.DT2_SML_S300:
                    return " S300";

                case EDeviceType.DT2_SML_S400:
                    return " S400";

                case EDeviceType.DT2_SML_S500:
                    return " S500";

                case EDeviceType.DT2_SML_S600:
                    return " S600";

                // The P members follow the same pattern as the S members above, so DT2_SML_P35
                // gives " P035". This series runs up to P600.
                case EDeviceType.DT2_SML_P5:
                    return " P005";

                case EDeviceType.DT2_SML_P15:
                    return " P015";

                case EDeviceType.DT2_SML_P25:
                    return " P025";

                case EDeviceType.DT2_SML_P35:
                    return " P035";

                case EDeviceType.DT2_SML_P50:
                    return " P050";

                case EDeviceType.DT2_SML_P75:
                    return " P075";

                case EDeviceType.DT2_SML_P100:
                    return " P100";

                case EDeviceType.DT2_SML_P150:
                    return " P150";

                case EDeviceType.DT2_SML_P200:
                    return " P200";

                case EDeviceType.DT2_SML_P250:
                    return " P250";

                case EDeviceType.DT2_SML_P300:
                    return " P300";

                case EDeviceType.DT2_SML_P400:
                    return " P400";

                case EDeviceType.DT2_SML_P500:
                    return " P500";

                case EDeviceType.DT2_SML_P600:
                    return " P600";

                #region DT6
                // Most DT6_MOD_ texts are an SP prefix and number followed by a parenthesized tag,
                // such as "SP4(4Q)" for DT6_MOD_4Q. The SP number comes from the text, not the
                // member name: DT6_MOD_HALFW and DT6_MOD_DIGIONS2 show numbers that their names
                // lack.
                case EDeviceType.DT6_MOD_DMK:
                    return "SP1(Modbus DMK)";

                case EDeviceType.DT6_MOD_EON:
                    return "SP1(EON)";

                case EDeviceType.DT6_MOD_VDIP:
                    return "SP6(VDIP)";

                case EDeviceType.DT6_MOD_SH:
                    return "SP3(SH)";

                case EDeviceType.DT6_MOD_4Q:
                    return "SP4(4Q)";

                case EDeviceType.DT6_MOD_IEC104:
                    return "SP5(IEC-104)";

                // DT6_MOD_CA and DT6_MOD_CAPRO have no SP prefix, and CAPRO is split into two
                // words, giving "CA PRO".
                case EDeviceType.DT6_MOD_CA:
                    return "CA";

                case EDeviceType.DT6_MOD_CAPRO:
                    return "CA PRO";

                case EDeviceType.DT6_MOD_TECO:
                    return "SP8(TECO)";

                case EDeviceType.DT6_MOD_HHH:
                    return "SP9(HH)";

                case EDeviceType.DT6_MOD_NGN:
                    return "SP10(NGN)";

                case EDeviceType.DT6_MOD_WWN:
                    return "SP11(WWN)";

                case EDeviceType.DT6_MOD_H2M:
                    return "SP12(H2M)";

                case EDeviceType.DT6_MOD_DIGIONS:
                    return "SP14(DIGIONS)";

                case EDeviceType.DT6_MOD_ABB_M4M:
                    return "SP15(ABB_M4M)";

                case EDeviceType.DT6_MOD_DIGIONS2:
                    return "SP17(INNOGY)";

                case EDeviceType.DT6_MOD_BWset1500A:
                    return "SP18(BWset1500A)";

                case EDeviceType.DT6_MOD_SP19:
                    return "SP19(UF)";

                case EDeviceType.DT6_MOD_SP20:
                    return "SP20(EWE)";

                case EDeviceType.DT6_MOD_SP21:
                    return "SP21(SB)";

                case EDeviceType.DT6_MOD_SP22:
                    return "SP22(EnBW)";

                case EDeviceType.DT6_MOD_SP24:
                    return "SP24(AXNCHDTS)";

                case EDeviceType.DT6_MOD_SP25:
                    return "SP25(ANSI32R)";

                case EDeviceType.DT6_MOD_SP26:
                    return "SP26(CEPS)";

                case EDeviceType.DT6_MOD_SP27:
                    return "SP27(DEON)";

                case EDeviceType.DT6_MOD_SP28:
                    return "SP28(VTE)";

                // These DT6_MOD_ members return bare tags with no SP prefix. DT6_MOD_DK_ELVIS
                // turns its underscore into a hyphen, and DT6_MOD_DRIBO_PAD puts PAD in
                // parentheses.
                case EDeviceType.DT6_MOD_DIOS:
                    return "DIOS";

                case EDeviceType.DT6_MOD_UMD:
                    return "UMD";

                case EDeviceType.DT6_MOD_HELV:
                    return "HELV";

                case EDeviceType.DT6_MOD_STAN:
                    return "STAN";

                case EDeviceType.DT6_MOD_HALFW:
                    return "SP2(Half Wave)";

                case EDeviceType.DT6_MOD_DK_ELVIS:
                    return "DK-ELVIS";

                // The ALIAS members give the word ALIAS, a space and the digit from the name, so
                // DT6_MOD_ALIAS2 gives "ALIAS 2".
                case EDeviceType.DT6_MOD_ALIAS1:
                    return "ALIAS 1";

                case EDeviceType.DT6_MOD_ALIAS2:
                    return "ALIAS 2";

                case EDeviceType.DT6_MOD_ALIAS3:
                    return "ALIAS 3";

                case EDeviceType.DT6_MOD_DRIBO_PAD:
                    return "DRIBO(PAD)";

                case EDeviceType.DT6_MOD_WOHNER:
                    return "WOHNER";

                case EDeviceType.DT6_MOD_G2:
                    return "G2";

                case EDeviceType.DT6_MOD_G3:
                    return "G3";
                #endregion

                #region SMC 101

                // DT2_SMC101_T gives only "T", while the number members below return the whole
                // name after DT2_, keeping the underscore. For example, DT2_SMC101_05 gives
                // "SMC101_05", unlike other families that reduce to digits.
                case EDeviceType.DT2_SMC101_T:
                    return "T";

                case EDeviceType.DT2_SMC101_05:
                    return "SMC101_05";

                case EDeviceType.DT2_SMC101_15:
                    return "SMC101_15";

                case EDeviceType.DT2_SMC101_25:
                    return "SMC101_25";

                case EDeviceType.DT2_SMC101_35:
                    return "SMC101_35";

                case EDeviceType.DT2_SMC101_50:
                    return "SMC101_50";

                case EDeviceType.DT2_SMC101_75:
                    return "SMC101_75";

                case EDeviceType.DT2_SMC101_100:
                    return "SMC101_100";

                case EDeviceType.DT2_SMC101_150:
                    return "SMC101_150";

                case EDeviceType.DT2_SMC101_200:
                    return "SMC101_200";

                case EDeviceType.DT2_SMC101_250:
                    return "SMC101_250";

                case EDeviceType.DT2_SMC101_300:
                    return "SMC101_300";

                case EDeviceType.DT2_SMC101_400:
                    return "SMC101_400";

                case EDeviceType.DT2_SMC101_500:
                    return "SMC101_500";

                case EDeviceType.DT2_SMC101_600:
                    return "SMC101_600";
                #endregion

                #region SMC 1133

                // The DT2_SMC1133_ number members give bare digits and keep the two-digit zero
                // padding of the name, so DT2_SMC1133_05 gives "05" where DT5_SMC_5 gives "5".
                case EDeviceType.DT2_SMC1133_05:
                    return "05";

                case EDeviceType.DT2_SMC1133_15:
                    return "15";

                case EDeviceType.DT2_SMC1133_25:
                    return "25";

                case EDeviceType.DT2_SMC1133_35:
                    return "35";

                case EDeviceType.DT2_SMC1133_50:
                    return "50";

                case EDeviceType.DT2_SMC1133_75:
                    return "75";

                case EDeviceType.DT2_SMC1133_100:
                    return "100";

                case EDeviceType.DT2_SMC1133_150:
                    return "150";
                #endregion

                // Any member without a case reaches this branch, as does any integer cast to
                // EDeviceType that is not a named member, which C# allows. Every branch returns a
                // literal, so ToString never throws here and never returns null.
                default:
                    return "N/A";
            }
        }
        /// <summary>
        /// Public and writable, so code outside the class can change it at any time, and the next
        /// ToString call reflects the change. The DT1_None initializer runs before the constructor
        /// body and is then overwritten by the argument.
        /// </summary>
        public EDeviceType deviceType = EDeviceType.DT1_None;

        /// <summary>
        /// This is the only constructor, so C# provides no parameterless one and every instance
        /// starts from a caller-supplied value. The value is stored without any check, and one with
        /// no matching case simply makes ToString return "N/A".
        /// </summary>
        public CDeviceTypeString(EDeviceType DT)
        {
            deviceType = DT;
        }
    }
}
