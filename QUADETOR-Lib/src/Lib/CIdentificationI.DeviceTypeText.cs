/*
 * Turns one EDeviceType value into a fixed text fragment through a single switch with one case per
 * listed member. Each branch returns a string literal and touches no other state. The fragments
 * fall into families grouped by enum prefix (DT1_, DT2_, DT5_, DT6_, DT7_, DT8_), and their shapes
 * differ: some end in a space, some in a bar, some hold text on both sides of a bar, and some are
 * empty. The method does not join, trim or split these pieces. It hands back the literal for the
 * value it is given, or an empty string for any value that has no case.
 */
namespace QUADETOR.Lib
{
    public partial class CIdentificationI
    {
        /// <summary>
        /// Returns the literal for d by direct case lookup. No field of the class is read or
        /// written, so the result depends on d alone and the same input always yields the same
        /// string. The parameter is an enum, which is a value type, so it cannot be null. An
        /// integer cast to EDeviceType that matches no case label falls to the default branch and
        /// yields an empty string instead of throwing. C# rejects two case labels with the same
        /// constant, so every label below names a distinct underlying value.
        /// </summary>
        public string deviceTypeToString(EDeviceType d)
        {
            // The switch is the whole body and each case returns at once, so there is no
            // fall-through and the order of cases has no effect on the result. A new enum member
            // needs its own case here; without one it maps to the empty string from default with
            // no error.
            switch (d)
            {
                // DT1_SMP and DT1_KLASA return empty strings, the same value that default returns
                // for unmapped input. From the returned string alone, a caller cannot tell these
                // members apart from a value that has no case.
                case EDeviceType.DT1_SMP:
                    return "";
                case EDeviceType.DT1_KLASA:
                    return "";
                // Fragments in the DT1_ group mostly end in one trailing space. If another
                // fragment is appended directly, the two stay separated by that space. For
                // example, a trailing-space fragment followed by a bar-ended fragment from further
                // down gives two tokens parted by one blank.
                case EDeviceType.DT1_KLASA1:
                    return "ARTIQ 144 ";
                case EDeviceType.DT1_KLASA2:
                    return "ARTIQ 235 ";
                case EDeviceType.DT1_ARTIQ233:
                    return "ARTIQ 233 ";
                case EDeviceType.DT1_ARTIQ244:
                    return "ARTIQ 244 ";
                case EDeviceType.DT1_SMC235:
                    return "SMC 235 ";
                case EDeviceType.DT1_SMC233:
                    return "SMC 233 ";
                // DT1_SMC233G4 returns exactly the same literal as DT1_SMC233. Several later
                // members do the same, so the mapping cannot be inverted: looking up an enum
                // member from this text would find more than one candidate.
                case EDeviceType.DT1_SMC233G4:
                    return "SMC 233 ";
                case EDeviceType.DT1_BC235:
                    return "BC 235 ";
                case EDeviceType.DT1_SMZ244:
                    return "SMZ 244 ";
                case EDeviceType.DT1_BCREDIS:
                    return "BC REDIS ";
                // These two fragments carry a dotted suffix inside the literal and still end with
                // a space. The dots pass through unchanged because nothing here edits the literal.
                case EDeviceType.DT1_BCPM233:
                    return "BCPM 233.012 ";
                case EDeviceType.DT1_BCPM134:
                    return "BCPM 134.R12 ";
                case EDeviceType.DT1_ARTIQ_RTU7M_133:
                    return "RTU7M 233 ";
                case EDeviceType.DT1_SIMONXL:
                    return "SIMON XL ";
                case EDeviceType.DT1_SIMONL44C:
                    return "SIMON L 44C ";
                case EDeviceType.DT1_SIMONL34C:
                    return "SIMON L 34C ";
                case EDeviceType.DT1_SIMONL34:
                    return "SIMON L 34 ";
                case EDeviceType.DT1_SIMONL44:
                    return "SIMON L 44 ";
                case EDeviceType.DT1_SIMONXL44C:
                    return "SIMON XL 44C ";
                case EDeviceType.DT1_SIMONXL34C:
                    return "SIMON XL 34C ";
                case EDeviceType.DT1_SIMONXL34:
                    return "SIMON XL 34 ";
                case EDeviceType.DT1_SIMONXL44:
                    return "SIMON XL 44 ";
                // This literal ends in a full stop with no trailing space, unlike its neighbours,
                // so anything appended directly would follow the dot with no separator.
                case EDeviceType.DT1_SIMON_SG:
                    return "SIMON SG 233.";
                case EDeviceType.DT1_SMC134G4:
                    return "SMC 134 ";
                case EDeviceType.DT1_ARTIQ134G4:
                    return "ARTIQ 134 ";
                case EDeviceType.DT1_SMCRTU7MG4:
                    return "SMC RTU7M 144 ";
                // From here on, members with G2, G3 or G4 suffixes return the same text as their
                // unsuffixed counterparts. For example, DT1_SMY133, DT1_SMY133G2 and DT1_SMY133G3
                // all return one literal. Only members whose digits or letters differ in the
                // literal get different text.
                case EDeviceType.DT1_SML133:
                    return "SML 133 ";
                case EDeviceType.DT1_SMY133:
                    return "SMY 133 ";
                case EDeviceType.DT1_SMZ133:
                    return "SMZ 133 ";
                case EDeviceType.DT1_SMP133:
                    return "SMP 133 ";
                case EDeviceType.DT1_SMY134:
                    return "SMY 134 ";
                case EDeviceType.DT1_SMY133G2:
                    return "SMY 133 ";
                // The two CA members return hyphenated text. DT1_SMY133G3CA and DT1_SMY133G3CAPRO
                // further down return identical literals, so the G3 and non-G3 members cannot be
                // told apart from this output.
                case EDeviceType.DT1_SMY133CA:
                    return "SMY-CA ";
                case EDeviceType.DT1_SMY133CAPRO:
                    return "SMY-CA PRO ";
                case EDeviceType.DT1_SML133G3:
                    return "SML 133 ";
                case EDeviceType.DT1_SML134G3:
                    return "SML 134 ";
                case EDeviceType.DT1_SMY133G3:
                    return "SMY 133 ";
                case EDeviceType.DT1_SMY134G3:
                    return "SMY 134 ";
                case EDeviceType.DT1_SMP133G3:
                    return "SMP 133 ";
                case EDeviceType.DT1_SMP134G3:
                    return "SMP 134 ";
                case EDeviceType.DT1_SMP144G3:
                    return "SMP 144 ";
                case EDeviceType.DT1_SMV133G3:
                    return "SMV 133 ";
                case EDeviceType.DT1_SMV134G3:
                    return "SMV 134 ";
                case EDeviceType.DT1_SMV144G3:
                    return "SMV 144 ";
                case EDeviceType.DT1_SMZ133G3:
                    return "SMZ 133 ";
                case EDeviceType.DT1_SMZ134G3:
                    return "SMZ 134 ";
                case EDeviceType.DT1_SMY133G3CA:
                    return "SMY-CA ";
                case EDeviceType.DT1_SMY133G3CAPRO:
                    return "SMY-CA PRO ";
                case EDeviceType.DT1_SMV133G4:
                    return "SMV 133 ";
                case EDeviceType.DT1_SMM133:
                    return "SMM 133 ";
                // DT1_KWZ5 ends in a hyphen instead of a space, so a fragment appended to it is
                // joined by the hyphen with no blank. Compare DT2_KWZ_KMBa, whose literal starts
                // with a hyphen.
                case EDeviceType.DT1_KWZ5:
                    return "KWZ5-";
                case EDeviceType.DT1_MIO:
                    return "MIO ";
                // DT1_SMK, the unnumbered member of this run, returns an empty string. Each
                // numbered DT1_SMK member below returns its own name with a trailing space.
                case EDeviceType.DT1_SMK:
                    return "";
                case EDeviceType.DT1_SMK110:
                    return "SMK 110 ";
                case EDeviceType.DT1_SMK130:
                    return "SMK 130 ";
                case EDeviceType.DT1_SMK101:
                    return "SMK 101 ";
                case EDeviceType.DT1_SMK103:
                    return "SMK 103 ";
                case EDeviceType.DT1_SMK111:
                    return "SMK 111 ";
                case EDeviceType.DT1_SMK133:
                    return "SMK 133 ";
                case EDeviceType.DT1_SMKEFEN133:
                    return "SMK EFEN 133 ";
                // DT1_SMC118 through DT1_PA114 each return a distinct literal made of a short
                // name, a number and a trailing space. No two members in this run share text.
                case EDeviceType.DT1_SMC118:
                    return "SMC 118 ";
                case EDeviceType.DT1_SMD118:
                    return "SMD 118 ";
                case EDeviceType.DT1_PA118:
                    return "PA 118 ";
                case EDeviceType.DT1_SMC112:
                    return "SMC 112 ";
                case EDeviceType.DT1_SMD112:
                    return "SMD 112 ";
                case EDeviceType.DT1_PA112:
                    return "PA 112 ";
                case EDeviceType.DT1_SMC114:
                    return "SMC 114 ";
                case EDeviceType.DT1_SMD114:
                    return "SMD 114 ";
                case EDeviceType.DT1_PA114:
                    return "PA 114 ";
                // DT1_SMCRTU7M returns its name without a number. DT1_SMCRTU7MH7 below and
                // DT1_SMCRTU7MG4 above each add a different number, so the three members give
                // three different strings.
                case EDeviceType.DT1_SMCRTU7M:
                    return "SMC RTU7M ";
                case EDeviceType.DT1_SMCRTU7MH7:
                    return "SMC RTU7M 133 ";
                // From here, several DT1_SMP_ members return text with no trailing space, for
                // instance DT1_SMP_SMV and DT1_SMP_SMP. Appending to them directly would run two
                // tokens together. The shape of each literal decides this, not the group the
                // member belongs to.
                case EDeviceType.DT1_SMP_SIMON_PLUS:
                    return "SIMON 341 PLUS ";
                case EDeviceType.DT1_SMP_SIMON_PQ:
                    return "SIMON PQ";
                case EDeviceType.DT1_SMP_BRAVO:
                    return "NEMO ";
                case EDeviceType.DT1_SMP_SMV:
                    return "SMV";
                case EDeviceType.DT1_SMP_SMP:
                    return "SMP";
                case EDeviceType.DT1_SMP_SMPQ:
                    return "SMPQ";
                // A run of broad family members has explicit cases returning an empty string.
                // These include DT1_SMY_SMZ, DT1_NOVAR, DT1_SMM_SML_SMN, DT1_ES_MODULE, DT1_KWZ,
                // DT1_ZPA, DT1_NZR, DT1_PA33 and DT1_SMC. Each explicit case has the same effect
                // as leaving that member to default.
                case EDeviceType.DT1_SMY_SMZ:
                    return "";
                case EDeviceType.DT1_SMY:
                    return "SMY";
                case EDeviceType.DT1_SMZ:
                    return "SMZ";
                case EDeviceType.DT1_NOVAR:
                    return "";
                case EDeviceType.DT1_SMM_SML_SMN:
                    return "";
                case EDeviceType.DT1_KM_GPRS:
                    return "KM GPRS 101";
                case EDeviceType.DT1_ES_MODULE:
                    return "";
                case EDeviceType.DT1_KWZ:
                    return "";
                case EDeviceType.DT1_ZPA:
                    return "";
                case EDeviceType.DT1_NZR:
                    return "";
                case EDeviceType.DT1_PA33:
                    return "";
                case EDeviceType.DT1_SMC:
                    return "";
                // DT1_SMCA and DT1_SMD return names with the digits attached and no trailing
                // space, a different shape from the spaced names earlier in the DT1_ group.
                case EDeviceType.DT1_SMCA:
                    return "SMC101";
                case EDeviceType.DT1_SMD:
                    return "SMD101";
                case EDeviceType.DT1_SIMON_S:
                    return "";
                case EDeviceType.DT1_EMUI:
                    return "";
                case EDeviceType.DT1_QUADETOR_SHORT:
                    return "";
                // DT1_None is the one member mapped to a visible placeholder word. An unknown
                // value still returns an empty string from default, so DT1_None and an
                // out-of-range value produce different text.
                case EDeviceType.DT1_None:
                    return "Undefined";
                // DT1_VIRTUAL returns a single upper-case word with no trailing space or bar.
                case EDeviceType.DT1_VIRTUAL:
                    return "VIRTUAL";
                // The DT2_M_ members start here. The first ones are model-number fragments ending
                // in a space. From DT2_M_07 on, most fragments end with a space and a vertical bar
                // instead.
                case EDeviceType.DT2_M_KATKA12:
                    return "KATKA 12 ";
                case EDeviceType.DT1_M_NOVAR:
                    return "NOVAR ";
                case EDeviceType.DT2_M_2700:
                    return "NOVAR 2700 ";
                case EDeviceType.DT2_M_2403:
                    return "NOVAR 2400 ";
                case EDeviceType.DT2_M_2103:
                    return "NOVAR 2100 ";
                case EDeviceType.DT2_M_2203:
                    return "NOVAR 2200 ";
                case EDeviceType.DT2_M_2600:
                    return "2600 ";
                case EDeviceType.DT2_M_2500:
                    return "2500 ";
                case EDeviceType.DT2_M_2400:
                    return "2400 ";
                case EDeviceType.DT2_M_2300:
                    return "2300 ";
                case EDeviceType.DT2_M_2200:
                    return "2200 ";
                case EDeviceType.DT2_M_2100:
                    return "2100 ";
                case EDeviceType.DT2_M_2000:
                    return "2000 ";
                // Fragments shaped like "R07 |" end with a space and then a bar. The bar is part
                // of the returned literal; this method neither adds nor removes it and gives it no
                // meaning.
                case EDeviceType.DT2_M_07:
                    return "R07 |";
                case EDeviceType.DT2_M_09:
                    return "R09 |";
                case EDeviceType.DT2_M_13:
                    return "R13 |";
                case EDeviceType.DT2_M_16:
                    return "R16 |";
                case EDeviceType.DT2_M_18:
                    return "R18 |";
                // DT2_M_7R9T and DT2_M_9R9T return their letters in a different order from the
                // member name. Output is taken from the literal alone, so renaming a member would
                // not change its text.
                case EDeviceType.DT2_M_7R9T:
                    return "T9R7 |";
                case EDeviceType.DT2_M_9R9T:
                    return "T9R9 |";
                case EDeviceType.DT2_M_07T:
                    return "T07 |";
                case EDeviceType.DT2_M_09T:
                    return "T09 |";
                case EDeviceType.DT2_M_16T:
                    return "T16 |";
                case EDeviceType.DT2_M_18T:
                    return "T18 |";
                case EDeviceType.DT2_M_R15:
                    return "R15 |";
                case EDeviceType.DT2_M_R24:
                    return "R24 |";
                case EDeviceType.DT2_M_T24:
                    return "T24 |";
                case EDeviceType.DT2_M_T9R15:
                    return "T9R15 |";
                case EDeviceType.DT2_M_T18R6:
                    return "T18R6 |";
                case EDeviceType.DT2_4410:
                    return "4410 ";
                case EDeviceType.DT2_4000:
                    return "4000 ";
                // DT2_M_COM_NON returns an empty string, while the other DT2_M_COM_ members each
                // return a short code followed by " |". Three pairs share text: DT2_M_COM_N and
                // DT2_M_COM_N1 give "N |", DT2_M_COM_W and DT2_M_COM_W2 give "W |", and
                // DT2_M_COM_LB and DT2_M_COM__LB give "LB |".
                case EDeviceType.DT2_M_COM_NON:
                    return "";
                case EDeviceType.DT2_M_COM_N:
                    return "N |";
                case EDeviceType.DT2_M_COM_4:
                    return "4 |";
                case EDeviceType.DT2_M_COM_44:
                    return "44 |";
                case EDeviceType.DT2_M_COM_4T:
                    return "4T |";
                case EDeviceType.DT2_M_COM_E:
                    return "E |";
                case EDeviceType.DT2_M_COM_EE:
                    return "EE |";
                case EDeviceType.DT2_M_COM_E4:
                    return "E4 |";
                case EDeviceType.DT2_M_COM_ET:
                    return "ET |";
                case EDeviceType.DT2_M_COM_EM:
                    return "EM |";
                case EDeviceType.DT2_M_COM_N1:
                    return "N |";
                case EDeviceType.DT2_M_COM_NM:
                    return "NM |";
                case EDeviceType.DT2_M_COM_M:
                    return "M |";
                case EDeviceType.DT2_M_COM_M4:
                    return "M4 |";
                case EDeviceType.DT2_M_COM_C:
                    return "C |";
                case EDeviceType.DT2_M_COM_U:
                    return "U |";
                case EDeviceType.DT2_M_COM_U4:
                    return "U4 |";
                case EDeviceType.DT2_M_COM_W:
                    return "W |";
                case EDeviceType.DT2_M_COM_W4:
                    return "W4 |";
                case EDeviceType.DT2_M_COM_X4:
                    return "X4 |";
                case EDeviceType.DT2_M_COM_W2:
                    return "W |";
                case EDeviceType.DT2_M_COM_LB:
                    return "LB |";
                // DT2_M_COM__LB, with a double underscore, is a separate member with its own case
                // label. Its text matches DT2_M_COM_LB exactly, so the two cannot be told apart
                // from the result.
                case EDeviceType.DT2_M_COM__LB:
                    return "LB |";
                case EDeviceType.DT2_M_COM_LBE:
                    return "LBE |";
                case EDeviceType.DT2_M_COM_LB4:
                    return "LB4 |";
                case EDeviceType.DT2_M_COM_EE4:
                    return "EE4 |";
                case EDeviceType.DT2_M_COM_LBEE:
                    return "LBEE |";
                case EDeviceType.DT2_M_COM_LBEE4:
                    return "LBEE4 |";
                case EDeviceType.DT2_M_COM_LBEEM:
                    return "LBEEM |";
                case EDeviceType.DT2_M_COM_LBE4:
                    return "LBE4 |";
                case EDeviceType.DT2_M_COM_LBG:
                    return "LBG |";
                case EDeviceType.DT2_M_COM_EEM:
                    return "EEM |";
                case EDeviceType.DT2_M_COM_C4:
                    return "C4 |";
                case EDeviceType.DT2_M_COM_A:
                    return "A |";
                case EDeviceType.DT2_M_COM_A4:
                    return "A4 |";
                case EDeviceType.DT2_M_COM_LBA:
                    return "LBA |";
                case EDeviceType.DT2_M_COM_LBA4:
                    return "LBA4 |";
                case EDeviceType.DT2_M_COM_EX:
                    return "EX |";
                case EDeviceType.DT2_M_COM_EEWU:
                    return "EEWU |";
                case EDeviceType.DT2_M_COM_SD:
                    return "SD |";
                // Several distinct DT2_M_OUT_ members render identically. The three N members all
                // give "N |", DT2_M_OUT_F and DT2_M_OUT_FF both give "F |", and so do the numbered
                // groups: R1 and R2, I1 and I2, A1, A2 and A3, T1 and T2.
                case EDeviceType.DT2_M_OUT_N1:
                    return "N |";
                case EDeviceType.DT2_M_OUT_N2:
                    return "N |";
                case EDeviceType.DT2_M_OUT_N3:
                    return "N |";
                case EDeviceType.DT2_M_OUT_RR:
                    return "RR |";
                case EDeviceType.DT2_M_OUT_RI:
                    return "RI |";
                case EDeviceType.DT2_M_OUT_II:
                    return "II |";
                case EDeviceType.DT2_M_OUT_V:
                    return "V |";
                case EDeviceType.DT2_M_OUT_W:
                    return "W |";
                case EDeviceType.DT2_M_OUT_F:
                    return "F |";
                case EDeviceType.DT2_M_OUT_RV:
                    return "RV |";
                case EDeviceType.DT2_M_OUT_A:
                    return "A |";
                case EDeviceType.DT2_M_OUT_AA:
                    return "AA |";
                case EDeviceType.DT2_M_OUT_AT:
                    return "AT |";
                case EDeviceType.DT2_M_OUT_T:
                    return "T |";
                case EDeviceType.DT2_M_OUT_RXI:
                    return "RXI |";
                case EDeviceType.DT2_M_OUT_DT:
                    return "DT |";
                case EDeviceType.DT2_M_OUT_VT:
                    return "VT |";
                case EDeviceType.DT2_M_OUT_OIT:
                    return "OIT |";
                case EDeviceType.DT2_M_OUT_OI:
                    return "OI |";
                case EDeviceType.DT2_M_OUT_AAOIT:
                    return "AAOIT |";
                case EDeviceType.DT2_M_OUT_AAV:
                    return "AAV |";
                case EDeviceType.DT2_M_OUT_AAOI:
                    return "AAOI |";
                case EDeviceType.DT2_M_OUT_AAVT:
                    return "AAVT |";
                case EDeviceType.DT2_M_OUT_FF:
                    return "F |";
                case EDeviceType.DT2_M_OUT_R1:
                    return "R |";
                case EDeviceType.DT2_M_OUT_I1:
                    return "I |";
                case EDeviceType.DT2_M_OUT_A1:
                    return "A |";
                case EDeviceType.DT2_M_OUT_T1:
                    return "T |";
                case EDeviceType.DT2_M_OUT_O:
                    return "O |";
                case EDeviceType.DT2_M_OUT_R2:
                    return "R |";
                case EDeviceType.DT2_M_OUT_I2:
                    return "I |";
                case EDeviceType.DT2_M_OUT_A2:
                    return "A |";
                case EDeviceType.DT2_M_OUT_T2:
                    return "T |";
                case EDeviceType.DT2_M_OUT_A3:
                    return "A |";
                case EDeviceType.DT2_M_OUT_B2:
                    return "B |";
                case EDeviceType.DT2_M_OUT_D2:
                    return "D |";
                case EDeviceType.DT2_M_OUT_M2:
                    return "M |";
                case EDeviceType.DT2_M_OUT_DP:
                    return "DP |";
                case EDeviceType.DT2_M_OUT_DA:
                    return "DA |";
                case EDeviceType.DT2_M_OUT_DS:
                    return "DS |";
                case EDeviceType.DT2_M_OUT_E3:
                    return "E |";
                case EDeviceType.DT2_M_OUT_W3:
                    return "W |";
                case EDeviceType.DT2_M_OUT_U3:
                    return "U |";
                case EDeviceType.DT2_M_OUT_Z3:
                    return "Z |";
                case EDeviceType.DT2_M_OUT_G3:
                    return "G |";
                // DT2_M_IN_N2 here and DT2_M_IN_N1 further down both return empty strings.
                // DT2_M_IN_NON instead returns a word followed by " |", so the three look alike by
                // name but differ in output.
                case EDeviceType.DT2_M_IN_N2:
                    return "";
                // The numeric input fragments are zero-padded to three digits in the literal:
                // DT2_M_IN_5 gives "005 |" and DT2_M_IN_50 gives "050 |". Values of 100 and over
                // already fill three digits, so every member in this run returns six characters.
                case EDeviceType.DT2_M_IN_5:
                    return "005 |";
                case EDeviceType.DT2_M_IN_15:
                    return "015 |";
                case EDeviceType.DT2_M_IN_25:
                    return "025 |";
                case EDeviceType.DT2_M_IN_35:
                    return "035 |";
                case EDeviceType.DT2_M_IN_50:
                    return "050 |";
                case EDeviceType.DT2_M_IN_75:
                    return "075 |";
                case EDeviceType.DT2_M_IN_100:
                    return "100 |";
                case EDeviceType.DT2_M_IN_150:
                    return "150 |";
                case EDeviceType.DT2_M_IN_200:
                    return "200 |";
                case EDeviceType.DT2_M_IN_250:
                    return "250 |";
                case EDeviceType.DT2_M_IN_300:
                    return "300 |";
                case EDeviceType.DT2_M_IN_400:
                    return "400 |";
                case EDeviceType.DT2_M_IN_500:
                    return "500 |";
                case EDeviceType.DT2_M_IN_600:
                    return "600 |";
                case EDeviceType.DT2_M_IN_NON:
                    return "NOCT |";
                case EDeviceType.DT2_M_IN_RCM:
                    return "RCM |";
                // These fragments contain a slash inside the literal, and it is returned as
                // written. No value is substituted for the leading letter; the whole string is a
                // constant.
                case EDeviceType.DT2_M_IN_X1A:
                    return "X/1A |";
                case EDeviceType.DT2_M_IN_X5A:
                    return "X/5A |";
                case EDeviceType.DT2_M_IN_100MA:
                    return "X/100mA |";
                case EDeviceType.DT2_M_IN_333mV:
                    return "X/333mV |";
                case EDeviceType.DT2_M_IN_225mV:
                    return "X/225mV |";
                case EDeviceType.DT2_M_IN_X10V:
                    return "X/10V |";
                // From DT2_M_IN_012 to DT2_M_IN_ISI, the literal repeats the same token on both
                // sides of the bar and ends in a space, as in "012 |012 ". The text before and
                // after the bar therefore matches.
                case EDeviceType.DT2_M_IN_012:
                    return "012 |012 ";
                case EDeviceType.DT2_M_IN_024:
                    return "024 |024 ";
                case EDeviceType.DT2_M_IN_036:
                    return "036 |036 ";
                case EDeviceType.DT2_M_IN_048:
                    return "048 |048 ";
                case EDeviceType.DT2_M_IN_060:
                    return "060 |060 ";
                case EDeviceType.DT2_M_IN_M12:
                    return "M12 |M12 ";
                case EDeviceType.DT2_M_IN_M24:
                    return "M24 |M24 ";
                case EDeviceType.DT2_M_IN_SIX:
                    return "SIX |SIX ";
                case EDeviceType.DT2_M_IN_ISI:
                    return "ISI |ISI ";
                case EDeviceType.DT2_M_IN_4V:
                    return "X/4V |";
                case EDeviceType.DT2_M_IN_H1A:
                    return "H/1A |";
                case EDeviceType.DT2_M_IN_H5A:
                    return "H/5A |";
                case EDeviceType.DT2_M_IN_H20A:
                    return "H20A |";
                // DT2_M_IN_5RCM returns the same literal as DT2_M_IN_RCM, so these two members
                // cannot be distinguished from the output.
                case EDeviceType.DT2_M_IN_5RCM:
                    return "RCM |";
                case EDeviceType.DT2_M_IN_FLEX:
                    return "FLEX |";
                case EDeviceType.DT2_M_IN_HALL:
                    return "HALL |";
                case EDeviceType.DT2_M_IN_SIXL:
                    return "SIXL |";
                // DT2_M_IN_P and DT2_M_IN_S end in a bar with no space before it, unlike most
                // neighbouring fragments. DT5_SMC_P and DT5_SMC_S further down repeat this shape
                // exactly.
                case EDeviceType.DT2_M_IN_P:
                    return "P|";
                case EDeviceType.DT2_M_IN_S:
                    return "S|";
                case EDeviceType.DT2_M_IN_N1:
                    return "";
                // The four DT2_M_DEV_N members share "N |", while DT2_M_DEV_NN1 returns an empty
                // string.
                case EDeviceType.DT2_M_DEV_N1:
                    return "N |";
                case EDeviceType.DT2_M_DEV_N2:
                    return "N |";
                case EDeviceType.DT2_M_DEV_N3:
                    return "N |";
                case EDeviceType.DT2_M_DEV_N4:
                    return "N |";
                case EDeviceType.DT2_M_DEV_NN1:
                    return "";
                case EDeviceType.DT2_M_DEV_U:
                    return "U |";
                case EDeviceType.DT2_M_DEV_L:
                    return "L |";
                case EDeviceType.DT2_M_DEV_H:
                    return "H |";
                case EDeviceType.DT2_M_DEV_S:
                    return "S |";
                case EDeviceType.DT2_M_DEV_M:
                    return "M |";
                case EDeviceType.DT2_M_DEV_SM:
                    return "SM |";
                case EDeviceType.DT2_M_DEV_5:
                    return "5 |";
                case EDeviceType.DT2_M_DEV_UC:
                    return "UC |";
                case EDeviceType.DT2_M_DEV_SC:
                    return "SC |";
                case EDeviceType.DT2_M_DEV_LC:
                    return "LC |";
                case EDeviceType.DT2_M_DEV_HC:
                    return "HC |";
                case EDeviceType.DT2_M_DEV_UP:
                    return "UP |";
                case EDeviceType.DT2_M_DEV_LP:
                    return "LP |";
                case EDeviceType.DT2_M_DEV_SP:
                    return "SP |";
                case EDeviceType.DT2_M_DEV_400:
                    return "400 |";
                case EDeviceType.DT2_M_DEV_230:
                    return "230 |";
                case EDeviceType.DT2_M_DEV_100:
                    return "100 |";
                // DT2_M_DEV_325V3 returns a literal that contains both a dot and a slash, and both
                // pass through unchanged.
                case EDeviceType.DT2_M_DEV_325V3:
                    return "3.25/V3 |";
                case EDeviceType.DT2_M_DEV_10:
                    return "10 |";
                // DT2_M_TL_L and DT2_M_TL_TL return the same literal, so only DT2_M_TL_T gives
                // distinct text in this run.
                case EDeviceType.DT2_M_TL_T:
                    return "T |";
                case EDeviceType.DT2_M_TL_L:
                    return "L |";
                case EDeviceType.DT2_M_TL_TL:
                    return "L |";
                // DT2_M_D returns an empty string, while DT2_M_S, DT2_M_E, DT2_M_H and DT2_M_U
                // each return one letter followed by " |".
                case EDeviceType.DT2_M_D:
                    return "";
                case EDeviceType.DT2_M_S:
                    return "S |";
                case EDeviceType.DT2_M_E:
                    return "E |";
                case EDeviceType.DT2_M_H:
                    return "H |";
                case EDeviceType.DT2_M_U:
                    return "U |";
                // The count families (members suffixed P, C, L, V, and DT2_M_12K) return a bare
                // number followed by " |". As a result, members from different families give equal
                // text: DT2_M_1P, DT2_M_1C, DT2_M_1L and DT2_M_1V all return "1 |", and DT2_M_12C,
                // DT2_M_12L, DT2_M_12V and DT2_M_12K all return "12 |".
                case EDeviceType.DT2_M_1P:
                    return "1 |";
                case EDeviceType.DT2_M_3P:
                    return "3 |";
                case EDeviceType.DT2_M_0C:
                    return "0 |";
                case EDeviceType.DT2_M_1C:
                    return "1 |";
                case EDeviceType.DT2_M_2C:
                    return "2 |";
                case EDeviceType.DT2_M_3C:
                    return "3 |";
                case EDeviceType.DT2_M_4C:
                    return "4 |";
                case EDeviceType.DT2_M_6C:
                    return "6 |";
                case EDeviceType.DT2_M_12C:
                    return "12 |";
                case EDeviceType.DT2_M_0L:
                    return "0 |";
                case EDeviceType.DT2_M_1L:
                    return "1 |";
                case EDeviceType.DT2_M_2L:
                    return "2 |";
                case EDeviceType.DT2_M_3L:
                    return "3 |";
                case EDeviceType.DT2_M_4L:
                    return "4 |";
                case EDeviceType.DT2_M_6L:
                    return "6 |";
                case EDeviceType.DT2_M_12L:
                    return "12 |";
                case EDeviceType.DT2_M_0V:
                    return "0 |";
                case EDeviceType.DT2_M_1V:
                    return "1 |";
                case EDeviceType.DT2_M_2V:
                    return "2 |";
                case EDeviceType.DT2_M_3V:
                    return "3 |";
                case EDeviceType.DT2_M_4V:
                    return "4 |";
                case EDeviceType.DT2_M_6V:
                    return "6 |";
                case EDeviceType.DT2_M_12V:
                    return "12 |";
                case EDeviceType.DT2_M_12K:
                    return "12 |";
                // The DT2_N_ members return a name and a number with no trailing space or bar, so
                // text appended directly after them would touch the last digit.
                case EDeviceType.DT2_N_314:
                    return "Novar 314";
                case EDeviceType.DT2_N_206:
                    return "Novar 206";
                case EDeviceType.DT2_N_214:
                    return "Novar 214";
                case EDeviceType.DT2_N_106:
                    return "Novar 106";
                case EDeviceType.DT2_N_114:
                    return "Novar 114";
                case EDeviceType.DT2_N_1312:
                    return "Novar 1312";
                case EDeviceType.DT2_N_1206:
                    return "Novar 1206";
                case EDeviceType.DT2_N_1214:
                    return "Novar 1214";
                case EDeviceType.DT2_N_1106:
                    return "Novar 1106";
                case EDeviceType.DT2_N_1114:
                    return "Novar 1114";
                case EDeviceType.DT2_N_1414:
                    return "Novar 1414";
                case EDeviceType.DT2_NRC86_85:
                    return "NRC86-85";
                case EDeviceType.DT2_NRC86_07:
                    return "NRC86-07";
                // From DT2_SML_100 onward, the DT2_SML_ fragments start with a leading space
                // instead of ending with one. Appended to text without a trailing space, they stay
                // separated. After text that already ends in a space, they leave two blanks.
                case EDeviceType.DT2_SML_33:
                    return "SML33";
                case EDeviceType.DT2_SMM_33:
                    return "SMM33";
                case EDeviceType.DT2_SMN_33:
                    return "SMN33";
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
                // The S and P members are zero-padded to three digits in the literal, for example
                // DT2_SML_S5 gives " S005" and DT2_SML_P50 gives " P050". Each of these returns
                // five characters, counting the leading space.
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
                case EDeviceType.DT2_PA33:
                    return "PA33";
                // These two members return a long form and a short form separated by a bar, with
                // no trailing space. The literal holds both forms, and this method does not choose
                // between them.
                case EDeviceType.DT2_ES_101_485_232Line:
                    return "ES 101 (485/232 Line)|ES101";
                case EDeviceType.DT2_ES_01_Novar:
                    return "ES 01 (NOVAR)|ES01";
                case EDeviceType.DT2_KWZ:
                    return "KWZ";
                // The DT2_KWZ_ option members return one- or two-character codes with no
                // separators, so several of them concatenated would form one unbroken token. The
                // same digit appears in different groups: DT2_KWZ_MERENI_1, DT2_KWZ_VSTUPU_1 and
                // DT2_KWZ_VYSTUPU_1 all return "1".
                case EDeviceType.DT2_KWZ_MERENI_1:
                    return "1";
                case EDeviceType.DT2_KWZ_MERENI_2:
                    return "2";
                case EDeviceType.DT2_KWZ_MERENI_3:
                    return "3";
                case EDeviceType.DT2_KWZ_MERENI_4:
                    return "4";
                // DT2_KWZ_TRIDA_PRESNOSTI_05 keeps the leading zero, so all three members of this
                // run return exactly two characters.
                case EDeviceType.DT2_KWZ_TRIDA_PRESNOSTI_20:
                    return "20";
                case EDeviceType.DT2_KWZ_TRIDA_PRESNOSTI_10:
                    return "10";
                case EDeviceType.DT2_KWZ_TRIDA_PRESNOSTI_05:
                    return "05";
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
                // DT2_KWZ_KMBa starts with a hyphen and has no trailing space. Placed directly
                // after another fragment, the hyphen is the only separator.
                case EDeviceType.DT2_KWZ_KMBa:
                    return "-KMBa";
                case EDeviceType.DT2_ZPA:
                    return "ZPA";
                case EDeviceType.DT2_NZR:
                    return "NZR";
                case EDeviceType.DT2_IOd:
                    return "IO";
                case EDeviceType.DT2_SMC_33:
                    return "SMC33";
                case EDeviceType.DT2_SMC_11:
                    return "SMC11";
                // DT2_SMC_11_C has a space between its number and letter but no trailing space,
                // unlike DT2_SMC_144 and DT2_PA_144 just below, which end with one.
                case EDeviceType.DT2_SMC_11_C:
                    return "SMC11 C";
                case EDeviceType.DT2_SMC_144:
                    return "SMC144 ";
                case EDeviceType.DT2_PA_144:
                    return "PA144 ";
                case EDeviceType.DT2_SMC_133:
                    return "SMC 133 ";
                case EDeviceType.DT2_PA_133:
                    return "PA 133 ";
                // The DT2_SMC1133_ and DT2_SMC101_ size members return a hyphen, a number and a
                // space. Each number, including the leading zero in "-05 ", is written into its
                // literal rather than formatted from a value. The DT2_SMC101_ run continues up to
                // "-600 ".
                case EDeviceType.DT2_SMC1133_05:
                    return "-05 ";
                case EDeviceType.DT2_SMC1133_15:
                    return "-15 ";
                case EDeviceType.DT2_SMC1133_25:
                    return "-25 ";
                case EDeviceType.DT2_SMC1133_35:
                    return "-35 ";
                case EDeviceType.DT2_SMC1133_50:
                    return "-50 ";
                case EDeviceType.DT2_SMC1133_75:
                    return "-75 ";
                case EDeviceType.DT2_SMC1133_100:
                    return "-100 ";
                case EDeviceType.DT2_SMC1133_150:
                    return "-150 ";
                // The four interface members in this run each return a single character followed
                // by a space, the same trailing-space shape as the size members above.
                case EDeviceType.DT2_SMC1133_485:
                    return "4 ";
                case EDeviceType.DT2_SMC1133_232:
                    return "2 ";
                case EDeviceType.DT2_SMC1133_ETH:
                    return "E ";
                case EDeviceType.DT2_SMC1133_WIFI:
                    return "W ";
                case EDeviceType.DT2_SMC101_05:
                    return "-05 ";
                case EDeviceType.DT2_SMC101_15:
                    return "-15 ";
                case EDeviceType.DT2_SMC101_25:
                    return "-25 ";
                case EDeviceType.DT2_SMC101_35:
                    return "-35 ";
                case EDeviceType.DT2_SMC101_50:
                    return "-50 ";
                case EDeviceType.DT2_SMC101_75:
                    return "-75 ";
                case EDeviceType.DT2_SMC101_100:
                    return "-100 ";
                case EDeviceType.DT2_SMC101_150:
                    return "-150 ";
                case EDeviceType.DT2_SMC101_200:
                    return "-200 ";
                case EDeviceType.DT2_SMC101_250:
                    return "-250 ";
                case EDeviceType.DT2_SMC101_300:
                    return "-300 ";
                case EDeviceType.DT2_SMC101_400:
                    return "-400 ";
                case EDeviceType.DT2_SMC101_500:
                    return "-500 ";
                case EDeviceType.DT2_SMC101_600:
                    return "-600 ";
                // DT2_SMC101_T ends in a bar with no space, which differs from the "-n " shape of
                // the members around it.
                case EDeviceType.DT2_SMC101_T:
                    return "T|";
                case EDeviceType.DT2_SMC_U:
                    return "U |";
                case EDeviceType.DT2_SMC_Z:
                    return "Z |";
                // Many DT5_SMC_ fragments reuse literals from other groups: DT5_SMC_RR matches
                // DT2_M_OUT_RR, and DT5_SMC_5 through DT5_SMC_600 match DT2_M_IN_5 through
                // DT2_M_IN_600. The text alone therefore does not show which group produced it.
                case EDeviceType.DT5_SMC_RR:
                    return "RR |";
                case EDeviceType.DT5_SMC_RI:
                    return "RI |";
                case EDeviceType.DT5_SMC_II:
                    return "II |";
                case EDeviceType.DT5_SMC_AI:
                    return "A |";
                case EDeviceType.DT5_SMC_AOAI:
                    return "AA |";
                case EDeviceType.DT5_SMC_AOTI:
                    return "AT |";
                case EDeviceType.DT5_SMC_Di:
                    return "D |";
                case EDeviceType.DT5_SMC_5:
                    return "005 |";
                case EDeviceType.DT5_SMC_15:
                    return "015 |";
                case EDeviceType.DT5_SMC_25:
                    return "025 |";
                case EDeviceType.DT5_SMC_35:
                    return "035 |";
                case EDeviceType.DT5_SMC_50:
                    return "050 |";
                case EDeviceType.DT5_SMC_75:
                    return "075 |";
                case EDeviceType.DT5_SMC_100:
                    return "100 |";
                case EDeviceType.DT5_SMC_150:
                    return "150 |";
                case EDeviceType.DT5_SMC_200:
                    return "200 |";
                case EDeviceType.DT5_SMC_250:
                    return "250 |";
                case EDeviceType.DT5_SMC_300:
                    return "300 |";
                case EDeviceType.DT5_SMC_400:
                    return "400 |";
                case EDeviceType.DT5_SMC_500:
                    return "500 |";
                case EDeviceType.DT5_SMC_600:
                    return "600 |";
                case EDeviceType.DT5_SMC_NON:
                    return "NOCT |";
                case EDeviceType.DT5_SMC_P:
                    return "P|";
                case EDeviceType.DT5_SMC_S:
                    return "S|";
                case EDeviceType.DT5_SMC_20MA:
                    return "X/20mA |";
                case EDeviceType.DT5_SMC_100MA:
                    return "X/100mA |";
                // DT5_SMC_FLEX returns a hyphenated code, while DT2_M_IN_FLEX returns a different
                // word, so these two similarly named members produce different text.
                case EDeviceType.DT5_SMC_FLEX:
                    return "SPQ-I |";
                case EDeviceType.DT5_SMC_X5A:
                    return "X/5A |";
                case EDeviceType.DT5_SMC_X1A:
                    return "X/1A |";
                // DT5_SMC_RCM begins with a dollar sign that DT2_M_IN_RCM lacks. As with DT7_TRIM
                // and DT2_SMC_D, the character is returned as it stands, and this method attaches
                // no meaning to it.
                case EDeviceType.DT5_SMC_RCM:
                    return "$RCM |";
                case EDeviceType.DT5_SMP_MINUS:
                    return "EM";
                // Several DT5_SMP_ members repeat DT2_M_ fragments. DT5_SMP_N1 to DT5_SMP_N3 all
                // share "N |", and DT5_SMP_NormalCT returns the same text as DT2_M_IN_X5A.
                case EDeviceType.DT5_SMP_100:
                    return "100 |";
                case EDeviceType.DT5_SMP_400:
                    return "400 |";
                case EDeviceType.DT5_SMP_U:
                    return "U |";
                case EDeviceType.DT5_SMP_L:
                    return "L |";
                case EDeviceType.DT5_SMP_N1:
                    return "N |";
                case EDeviceType.DT5_SMP_N2:
                    return "N |";
                case EDeviceType.DT5_SMP_N3:
                    return "N |";
                case EDeviceType.DT5_SMP_NormalCT:
                    return "X/5A |";
                case EDeviceType.DT5_SMP_F:
                    return "F |";
                // The DT5_SMP_ S and P members are written as a letter, three zero-padded digits
                // and " |", for example "S005 |". Every member in these runs returns six
                // characters.
                case EDeviceType.DT5_SMP_S005:
                    return "S005 |";
                case EDeviceType.DT5_SMP_S025:
                    return "S025 |";
                case EDeviceType.DT5_SMP_S050:
                    return "S050 |";
                case EDeviceType.DT5_SMP_S075:
                    return "S075 |";
                case EDeviceType.DT5_SMP_S100:
                    return "S100 |";
                case EDeviceType.DT5_SMP_S150:
                    return "S150 |";
                case EDeviceType.DT5_SMP_S200:
                    return "S200 |";
                case EDeviceType.DT5_SMP_S250:
                    return "S250 |";
                case EDeviceType.DT5_SMP_S300:
                    return "S300 |";
                case EDeviceType.DT5_SMP_S400:
                    return "S400 |";
                case EDeviceType.DT5_SMP_S500:
                    return "S500 |";
                case EDeviceType.DT5_SMP_S600:
                    return "S600 |";
                case EDeviceType.DT5_SMP_P005:
                    return "P005 |";
                case EDeviceType.DT5_SMP_P025:
                    return "P025 |";
                case EDeviceType.DT5_SMP_P050:
                    return "P050 |";
                case EDeviceType.DT5_SMP_P075:
                    return "P075 |";
                case EDeviceType.DT5_SMP_P100:
                    return "P100 |";
                case EDeviceType.DT5_SMP_P150:
                    return "P150 |";
                case EDeviceType.DT5_SMP_P200:
                    return "P200 |";
                case EDeviceType.DT5_SMP_P250:
                    return "P250 |";
                case EDeviceType.DT5_SMP_P300:
                    return "P300 |";
                // DT2_SMC_D sits among the DT5_ cases and returns a dollar-prefixed token on both
                // sides of the bar. Case order does not matter in a switch, so its position has no
                // effect on the result.
                case EDeviceType.DT2_SMC_D:
                    return "$D |$D";
                // Each DT6_MOD_ member maps either to a code ending in " |" or to a lone bar.
                // DT6_MOD_DMK and DT6_MOD_EON both return "SP1 |". The lone-bar cases, such as
                // DT6_MOD_CA, DT6_MOD_CAPRO and DT6_MOD_DIOS, return only the separator.
                case EDeviceType.DT6_MOD_DMK:
                    return "SP1 |";
                case EDeviceType.DT6_MOD_EON:
                    return "SP1 |";
                case EDeviceType.DT6_MOD_SH:
                    return "SP3 |";
                case EDeviceType.DT6_MOD_4Q:
                    return "SP4 |";
                case EDeviceType.DT6_MOD_IEC104:
                    return "SP5 |";
                case EDeviceType.DT6_MOD_VDIP:
                    return "SP6 |";
                case EDeviceType.DT6_MOD_CA:
                    return "|";
                case EDeviceType.DT6_MOD_CAPRO:
                    return "|";
                case EDeviceType.DT6_MOD_TECO:
                    return "SP8 |";
                case EDeviceType.DT6_MOD_HHH:
                    return "SP9 |";
                case EDeviceType.DT6_MOD_NGN:
                    return "SP10 |";
                case EDeviceType.DT6_MOD_WWN:
                    return "SP11 |";
                case EDeviceType.DT6_MOD_H2M:
                    return "SP12 |";
                case EDeviceType.DT6_MOD_DIGIONS:
                    return "SP14 |";
                case EDeviceType.DT6_MOD_ABB_M4M:
                    return "SP15 |";
                case EDeviceType.DT6_MOD_DIGIONS2:
                    return "SP17 |";
                case EDeviceType.DT6_MOD_BWset1500A:
                    return "SP18 |";
                case EDeviceType.DT6_MOD_SP19:
                    return "SP19 |";
                case EDeviceType.DT6_MOD_SP20:
                    return "SP20 |";
                case EDeviceType.DT6_MOD_SP21:
                    return "SP21 |";
                case EDeviceType.DT6_MOD_SP22:
                    return "SP22 |";
                case EDeviceType.DT6_MOD_SP24:
                    return "SP24 |";
                case EDeviceType.DT6_MOD_SP25:
                    return "SP25 |";
                case EDeviceType.DT6_MOD_SP26:
                    return "SP26 |";
                case EDeviceType.DT6_MOD_SP27:
                    return "SP27 |";
                case EDeviceType.DT6_MOD_SP28:
                    return "SP28 |";
                case EDeviceType.DT6_MOD_DIOS:
                    return "|";
                case EDeviceType.DT6_MOD_UMD:
                    return "|";
                case EDeviceType.DT6_MOD_HELV:
                    return "|";
                case EDeviceType.DT6_MOD_STAN:
                    return "|";
                // DT6_MOD_HALFW comes after the higher-numbered codes but returns "SP2 |". Because
                // each case returns directly, its place in the switch does not affect the mapping.
                case EDeviceType.DT6_MOD_HALFW:
                    return "SP2 |";
                case EDeviceType.DT6_MOD_DK_ELVIS:
                    return "|";
                case EDeviceType.DT6_MOD_ALIAS1:
                    return "|";
                case EDeviceType.DT6_MOD_ALIAS2:
                    return "|";
                case EDeviceType.DT6_MOD_ALIAS3:
                    return "|";
                case EDeviceType.DT6_MOD_DRIBO_PAD:
                    return "|";
                case EDeviceType.DT6_MOD_WOHNER:
                    return "|";
                // DT6_MOD_G3 returns the same literal as DT8_G3 further down.
                case EDeviceType.DT6_MOD_G2:
                    return "G2 |";
                case EDeviceType.DT6_MOD_G3:
                    return "G3 |";
                // The DT6_AFR_ members use several shapes: a bare digit, a digit with a trailing
                // space, a token repeated around a bar, and number text ending in a bar with no
                // space. Appending any two of them gives different spacing depending on the pair.
                case EDeviceType.DT6_AFR:
                    return "AFR 1";
                case EDeviceType.DT6_AFR_1F:
                    return "1";
                // DT6_AFR_M0 returns a digit and a space, while DT6_AFR_M1 returns "1 |1". The two
                // M members differ in shape, not only in digit.
                case EDeviceType.DT6_AFR_M0:
                    return "0 ";
                case EDeviceType.DT6_AFR_3F:
                    return "3";
                case EDeviceType.DT6_AFR_M1:
                    return "1 |1";
                case EDeviceType.DT6_AFR_0:
                    return "N |N";
                // DT6_AFR_S puts its trailing space after the second token ("S|S "). Most bar
                // fragments here put the space before the bar instead.
                case EDeviceType.DT6_AFR_S:
                    return "S|S ";
                case EDeviceType.DT6_AFR_100:
                    return "100|";
                case EDeviceType.DT6_AFR_110:
                    return "110|";
                case EDeviceType.DT6_AFR_100V3:
                    return "100/V3|";
                case EDeviceType.DT6_AFR_110V3:
                    return "110/V3|";
                case EDeviceType.DT6_AFR_120V3:
                    return "120/V3|";
                // DT7_TRIM returns a single dollar sign and DT7_MINUS a single hyphen. Each is a
                // one-character fragment with no spacing around it.
                case EDeviceType.DT7_TRIM:
                    return "$";
                case EDeviceType.DT7_MINUS:
                    return "-";
                case EDeviceType.DT8_G3:
                    return "G3 |";
                case EDeviceType.DT8_G4:
                    return "G4 |";
                // In this six-member run, three members return an empty string and the other three
                // return one character and a bar with no space.
                case EDeviceType.DT2_SIMON_PLUS_IS0:
                    return "";
                case EDeviceType.DT2_SIMON_PLUS_IS1:
                    return "";
                case EDeviceType.DT2_SIMON_PLUS_D0:
                    return "";
                case EDeviceType.DT2_SIMON_PLUS_D1:
                    return "D|";
                case EDeviceType.DT2_SIMON_PLUS_K0:
                    return "2|";
                case EDeviceType.DT2_SIMON_PLUS_K1:
                    return "U|";
                // The members in this run each end in a bar with no space before it. The numeric
                // parts, such as "332-8", are written directly into each literal.
                case EDeviceType.DT2_BRAVO_101S_0:
                    return "101-0|";
                case EDeviceType.DT2_BRAVO_101S_1:
                    return "101-1|";
                case EDeviceType.DT2_BRAVO_101W_0:
                    return "101Wire-0|";
                case EDeviceType.DT2_BRAVO_101W_1:
                    return "101Wire-1|";
                case EDeviceType.DT2_BRAVO_104W_0:
                    return "104-0|";
                case EDeviceType.DT2_BRAVO_104W_1:
                    return "104-1|";
                case EDeviceType.DT2_BRAVO_304:
                    return "304|";
                case EDeviceType.DT2_BRAVO_332_0:
                    return "332-0|";
                case EDeviceType.DT2_BRAVO_332_1:
                    return "332-1|";
                case EDeviceType.DT2_BRAVO_332_2:
                    return "332-2|";
                case EDeviceType.DT2_BRAVO_332_4:
                    return "332-4|";
                case EDeviceType.DT2_BRAVO_332_8:
                    return "332-8|";
                case EDeviceType.DT2_BRAVO_PT100:
                    return "T|";
                case EDeviceType.DT2_BRAVO_A:
                    return "A|";
                case EDeviceType.DT2_BRAVO_D:
                    return "D|";
                // From DT2_S01 to DT2_EMIG4, each literal carries a token on both sides of the
                // bar. DT2_EMU3 and DT2_EMU3G4 share one literal, and DT2_EMI12 and DT2_EMIG4
                // share another.
                case EDeviceType.DT2_S01:
                    return "S01|S01";
                case EDeviceType.DT2_S02:
                    return "S02|S02";
                // In this case the text after the bar is shorter than the text before it. The
                // other cases in this run repeat the same token on both sides.
                case EDeviceType.DT2_SIMON_S_1:
                    return "SIMON S 1 |SIMON S";
                case EDeviceType.DT2_EMU3:
                    return "EMU 3 |EMU 3";
                case EDeviceType.DT2_EMI12:
                    return "EMI 12 |EMI 12";
                case EDeviceType.DT2_EMU3G4:
                    return "EMU 3 |EMU 3";
                case EDeviceType.DT2_EMS3G4:
                    return "EMS 3 |EMS 3";
                case EDeviceType.DT2_EMA3G4:
                    return "EMA 3 |EMA 3";
                case EDeviceType.DT2_EMIG4:
                    return "EMI 12 |EMI 12";
                // The F and CH members begin with a dot and repeat the same token on both sides of
                // the bar, with no spaces; for example, DT2_CH2 gives ".2|.2".
                case EDeviceType.DT2_F1:
                    return ".F1|.F1";
                case EDeviceType.DT2_F2:
                    return ".F2|.F2";
                case EDeviceType.DT2_F3:
                    return ".F3|.F3";
                case EDeviceType.DT2_F4:
                    return ".F4|.F4";
                case EDeviceType.DT2_CH1:
                    return ".1|.1";
                case EDeviceType.DT2_CH2:
                    return ".2|.2";
                case EDeviceType.DT2_CH3:
                    return ".3|.3";
                // DT2_SMY_33 and DT2_SMZ_33 return "33 " with no bar. Their suffixed variants
                // return the suffixed text before the bar and a bare "33" after it; for example,
                // DT2_SMZ_33ERT gives "33 ERT|33".
                case EDeviceType.DT2_SMY_33:
                    return "33 ";
                case EDeviceType.DT2_SMY_33T:
                    return "33 T|33";
                case EDeviceType.DT2_SMY_33R:
                    return "33 R|33";
                case EDeviceType.DT2_SMY_33RT:
                    return "33 RT|33";
                // The CAN, 485 and 232 members of both the SMY and SMZ runs return one character
                // and a bar with no space. DT2_SMP_485, DT2_SMP_232 and their twins ending in 2
                // return these same shapes.
                case EDeviceType.DT2_SMY_CAN:
                    return "C|";
                case EDeviceType.DT2_SMY_485:
                    return "4|";
                case EDeviceType.DT2_SMY_232:
                    return "2|";
                case EDeviceType.DT2_SMZ_33:
                    return "33 ";
                case EDeviceType.DT2_SMZ_33T:
                    return "33 T|33";
                case EDeviceType.DT2_SMZ_33R:
                    return "33 R|33";
                case EDeviceType.DT2_SMZ_33RT:
                    return "33 RT|33";
                case EDeviceType.DT2_SMZ_33E:
                    return "33 E|33";
                case EDeviceType.DT2_SMZ_33ER:
                    return "33 ER|33";
                case EDeviceType.DT2_SMZ_33ERT:
                    return "33 ERT|33";
                case EDeviceType.DT2_SMZ_33ERA:
                    return "33 ERA|33";
                case EDeviceType.DT2_SMZ_CAN:
                    return "C|";
                case EDeviceType.DT2_SMZ_485:
                    return "4|";
                case EDeviceType.DT2_SMZ_232:
                    return "2|";
                // DT2_M_44 and DT2_M_33 return empty strings, while DT2_M_44N and DT2_M_33N return
                // the number with a trailing space.
                case EDeviceType.DT2_M_44:
                    return "";
                case EDeviceType.DT2_M_33:
                    return "";
                case EDeviceType.DT2_M_44N:
                    return "44 ";
                case EDeviceType.DT2_M_33N:
                    return "33 ";
                case EDeviceType.DT2_SMP_RR:
                    return "RR |";
                case EDeviceType.DT2_SMP_II:
                    return "II |";
                case EDeviceType.DT2_SMP_RI:
                    return "RI |";
                case EDeviceType.DT2_SMP_A:
                    return "A |";
                case EDeviceType.DT2_SMP_T:
                    return "T |";
                // DT2_SMP_ETH and DT2_SMP_ETH2 differ only by a space before the bar ("E|" versus
                // "E |"), and so do the two Wifi members. DT2_SMP_485 and DT2_SMP_4852 return
                // identical text.
                case EDeviceType.DT2_SMP_485:
                    return "4|";
                case EDeviceType.DT2_SMP_4852:
                    return "4|";
                case EDeviceType.DT2_SMP_ETH:
                    return "E|";
                case EDeviceType.DT2_SMP_ETH2:
                    return "E |";
                case EDeviceType.DT2_SMP_Wifi:
                    return "W|";
                case EDeviceType.DT2_SMP_Wifi2:
                    return "W |";
                case EDeviceType.DT2_SMP_232:
                    return "2|";
                case EDeviceType.DT2_SMP_2322:
                    return "2|";
                // DT2_SMP_SMP_PLUS returns a single space, not an empty string. A length or
                // emptiness check would see one character here, unlike the empty-string cases.
                case EDeviceType.DT2_SMP_SMP_PLUS:
                    return " ";
                // These DT2_SMP_ fragments start with a space. Some end with " |" and others with
                // "|" alone; for example, DT2_SMP_N1 gives " N|" while DT2_SMP_N2 gives " N |".
                case EDeviceType.DT2_SMP_L:
                    return " L |";
                case EDeviceType.DT2_SMP_U:
                    return " U |";
                case EDeviceType.DT2_SMP_N1:
                    return " N|";
                case EDeviceType.DT2_SMP_R:
                    return " R|";
                case EDeviceType.DT2_SMP_I:
                    return " I|";
                case EDeviceType.DT2_SMP_N2:
                    return " N |";
                case EDeviceType.DT2_SMP_B:
                    return " B |";
                case EDeviceType.DT2_SMP_D:
                    return " D |";
                case EDeviceType.DT2_SMP_M:
                    return " M |";
                case EDeviceType.DT2_SMP_C:
                    return " C |";
                case EDeviceType.DT2_SMP_N3:
                    return " N |";
                // DT5_MOD_NP returns an empty string, while the other DT5_MOD_ members return an
                // upper-case code followed by " |".
                case EDeviceType.DT5_MOD_NP:
                    return "";
                case EDeviceType.DT5_MOD_N:
                    return "N |";
                case EDeviceType.DT5_MOD_BX:
                    return "BX |";
                case EDeviceType.DT5_MOD_SYNC:
                    return "SYNC |";
                case EDeviceType.DT5_MOD_GPS:
                    return "GPS |";
                // Any value without a case ends here and yields an empty string, including enum
                // members with no case and integers cast to EDeviceType. Nothing is thrown or
                // logged, so a missing case shows up only as absent text.
                default:
                    return "";
            }
        }
    }
}
