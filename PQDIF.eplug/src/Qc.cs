/*
 * Defines a table of named System.Guid constants, built with the Guid(int, short, short, eight
 * bytes) constructor, that other code can compare incoming identifiers against or write out by
 * name. The class has no methods, and no initializer reads another field, so declaration order has
 * no effect on any value. Many fields form families that repeat the last ten constructor arguments
 * and differ only in the leading int. Neighbouring entries therefore look alike in text form, but
 * Guid equality checks all sixteen bytes, so no two family members compare equal. The fields are
 * static and not readonly, so one value per field is shared by every reader in the process.
 */
namespace PQDif
{
    /// <summary>
    /// With no access modifier the class is internal, so these public fields are reachable only
    /// from its own assembly; every member is static and is read as QC.NAME without an instance.
    /// </summary>
    class QC
    {
        /// <summary>
        /// Heads the largest family: 29 fields whose trailing arguments are -19375, 4561, 174, 23,
        /// 0, 96, 8, 58, 38, 40 and whose first arguments cover every int from -1498211632 to
        /// -1498211604 exactly once. Example: NONE uses -1498211617 and IT uses -1498211618.
        /// </summary>
        public static System.Guid NONE = new System.Guid(-1498211617, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        /// <summary>
        /// Differs from NONE only in its first argument (-1498211619 against -1498211617), yet the
        /// two never compare equal because Guid equality checks every byte, not just the shared
        /// tail.
        /// </summary>
        public static System.Guid INSTANTANEOUS = new System.Guid(-1498211619, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid SPECTRA = new System.Guid(-1498211607, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid PEAK = new System.Guid(-1498211614, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid RMS = new System.Guid(-1498211611, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid HRMS = new System.Guid(-1498211620, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        /// <summary>
        /// Not part of the family around it: FREQUENCY is the highest of the 16 fields sharing
        /// -24587, 4562, 179, 11, 0, 96, 8, 179, 113, 131, whose first arguments run from 133130400
        /// (RMS_DEMAND) to 133130415.
        /// </summary>
        public static System.Guid FREQUENCY = new System.Guid(133130415, -24587, 4562, 179, 11, 0, 96, 8, 179, 113, 131);
        public static System.Guid TOTAL_THD = new System.Guid(-1498211604, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid EVEN_THD = new System.Guid(-1498211628, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid ODD_THD = new System.Guid(-1498211616, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid CREST_FACTOR = new System.Guid(-1498211630, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid FORM_FACTOR = new System.Guid(-1498211621, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid ARITH_SUM = new System.Guid(-1498211632, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid S0S1 = new System.Guid(-1498211609, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid S2S1 = new System.Guid(-1498211608, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid SPOS = new System.Guid(-1498211606, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        /// <summary>
        /// SNEG and SZERO form their own two-member family, differing by one in the first int,
        /// while SPOS above sits in the large first family; grouping by shared trailing arguments
        /// would separate SPOS from these two.
        /// </summary>
        public static System.Guid SNEG = new System.Guid(-686142575, 15506, 4564, 159, 44, 0, 32, 120, 224, 183, 35);
        public static System.Guid SZERO = new System.Guid(-686142574, 15506, 4564, 159, 44, 0, 32, 120, 224, 183, 35);
        public static System.Guid AVG_IMBAL = new System.Guid(-1498211631, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);

        /// <summary>
        /// Starts an eight-field family sharing 10917, 4565, 164, 179, 68, 69, 83, 84, 0, 0, with
        /// first arguments -204335392 down through -204335385; TIF_RMS and TDD, declared further
        /// down, complete it.
        /// </summary>
        public static System.Guid TOTAL_THD_RMS = new System.Guid(-204335392, 10917, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid ODD_THD_RMS = new System.Guid(-204335391, 10917, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid EVEN_THD_RMS = new System.Guid(-204335390, 10917, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid TID = new System.Guid(-204335389, 10917, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid TID_RMS = new System.Guid(-204335388, 10917, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid IHRMS = new System.Guid(-204335387, 10917, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        /// <summary>
        /// From here to DURATION and beyond, most values have trailing arguments shared with no
        /// other field, so each must be matched as a whole opaque value.
        /// </summary>
        public static System.Guid SPECTRA_HGROUP = new System.Guid(1404988328, 1929, 17755, 154, 149, 218, 18, 134, 131, 221, 167);
        public static System.Guid SPECTRA_IGROUP = new System.Guid(1582424070, -25451, 19550, 135, 143, 124, 168, 124, 13, 42, 14);
        public static System.Guid DURATION = new System.Guid(-1284337644, -26729, 17934, 160, 181, 216, 45, 219, 251, 194, 105);
        public static System.Guid TIME_OFFSET = new System.Guid(-45922016, 9196, 18760, 140, 184, 80, 83, 216, 109, 5, 6);
        public static System.Guid HRMS_ODD = new System.Guid(-291861588, 564, 19224, 167, 148, 159, 253, 120, 24, 198, 211);
        public static System.Guid HRMS_EVEN = new System.Guid(-455578682, -4350, 18716, 189, 202, 54, 5, 144, 100, 36, 136);
        public static System.Guid HRMS_TRIPLEN = new System.Guid(-940968751, 8491, 19383, 159, 87, 76, 123, 244, 243, 205, 48);
        public static System.Guid THD_TRIPLEN = new System.Guid(463838140, -10241, 19123, 161, 82, 68, 193, 98, 209, 206, 7);
        /// <summary>
        /// QAXIS, DAXIS and DAXISFIELD share their last ten arguments with LINEAR and ROTATIONAL
        /// declared later; the five first arguments run from -750273951 (LINEAR) to -750273947
        /// (DAXISFIELD).
        /// </summary>
        public static System.Guid QAXIS = new System.Guid(-750273948, -7348, 4564, 130, 217, 0, 224, 152, 114, 160, 148);
        public static System.Guid DAXIS = new System.Guid(-750273949, -7348, 4564, 130, 217, 0, 224, 152, 114, 160, 148);
        public static System.Guid DAXISFIELD = new System.Guid(-750273947, -7348, 4564, 130, 217, 0, 224, 152, 114, 160, 148);
        /// <summary>
        /// The last eight bytes 164, 179, 68, 69, 83, 84, 0, 0 recur in several families with
        /// different middle shorts, e.g. here 9308, 4565 against 29130, 4564 for FLKR_PST, so
        /// matching on those bytes alone would merge unrelated fields.
        /// </summary>
        public static System.Guid TRANSFERFUNC = new System.Guid(1375911175, 9308, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        /// <summary>
        /// STATUS uses -1205117821 and shares its other arguments with P_HARMONIC (-1205117824) and
        /// P_HARMONIC_UNSIGNED (-1205117823), declared further down.
        /// </summary>
        public static System.Guid STATUS = new System.Guid(-1205117821, 21959, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        /// <summary>
        /// A negative int or short argument, such as -14 here, is stored as its two's-complement
        /// bit pattern, so the Guid's text form shows an unsigned hex group rather than a minus
        /// sign.
        /// </summary>
        public static System.Guid THD_TRIPLEN_RMS = new System.Guid(-2119296781, -14, 19370, 172, 219, 52, 33, 54, 31, 162, 12);
        /// <summary>
        /// TIF belongs to the first family at -1498211605, while TIF_RMS below belongs to the
        /// -204335392 family, so a shared name stem does not imply shared arguments.
        /// </summary>
        public static System.Guid TIF = new System.Guid(-1498211605, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid FLKR_MAG_AVG = new System.Guid(-1498211626, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid FLKR_MAX_DVV = new System.Guid(-1498211624, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid FLKR_FREQ_MAX = new System.Guid(-1498211627, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid FLKR_MAG_MAX = new System.Guid(-1498211625, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid FLKR_WGT_AVG = new System.Guid(-1498211622, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid FLKR_SPECTRUM = new System.Guid(-1498211623, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        /// <summary>
        /// FLKR_PST and FLKR_PLT form a pair differing by one in the first int; the other FLKR_
        /// fields are spread over the first family and standalone values.
        /// </summary>
        public static System.Guid FLKR_PST = new System.Guid(1364980512, 29130, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid FLKR_PLT = new System.Guid(1364980513, 29130, 4564, 164, 179, 68, 69, 83, 84, 0, 0);

        /// <summary>
        /// Joins the family introduced at TOTAL_THD_RMS, using -204335386.
        /// </summary>
        public static System.Guid TIF_RMS = new System.Guid(-204335386, 10917, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        /// <summary>
        /// This field and the four FLKR_ fields after it share no arguments with one another,
        /// unlike the FLKR_ fields above.
        /// </summary>
        public static System.Guid FLKR_PLTSLIDE = new System.Guid(576187397, 1770, 18185, 180, 58, 12, 0, 83, 77, 85, 74);
        public static System.Guid FLKR_PILPF = new System.Guid(1298743020, 23837, 17713, 153, 58, 121, 59, 83, 86, 198, 61);
        public static System.Guid FLKR_PIMAX = new System.Guid(309192220, 26257, 19734, 143, 223, 70, 72, 43, 202, 70, 148);
        public static System.Guid FLKR_PIROOT = new System.Guid(-530205151, -37, 17816, 147, 48, 77, 9, 53, 57, 136, 182);
        public static System.Guid FLKR_PIROOTLPF = new System.Guid(2098328195, 7399, 20056, 138, 240, 121, 4, 135, 147, 184, 167);
        public static System.Guid FLKR_PINST = new System.Guid(316342989, -7493, 19432, 166, 251, 119, 226, 218, 237, 248, 101);
        /// <summary>
        /// RVC_DELTA_UMAX and RVC_DELTA_USS are unrelated standalone values despite the common name
        /// stem.
        /// </summary>
        public static System.Guid RVC_DELTA_UMAX = new System.Guid(-928485686, -12992, 19438, 159, 27, 158, 122, 141, 106, 179, 76);
        public static System.Guid RVC_DELTA_USS = new System.Guid(-1752576333, -31980, 16895, 133, 101, 185, 108, 236, 214, 239, 72);
        /// <summary>
        /// IT fills -1498211618 in the first family, between NONE (-1498211617) and INSTANTANEOUS
        /// (-1498211619).
        /// </summary>
        public static System.Guid IT = new System.Guid(-1498211618, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);

        /// <summary>
        /// Lowest member, 133130400, of the family that FREQUENCY tops. P_DEMAND to PF_DEMAND take
        /// 133130401 to 133130405, P_INTG to S_INTG take 133130406 to 133130412, and DF_CO_S_DEMAND
        /// and PF_CO_S_DEMAND take 133130413 and 133130414.
        /// </summary>
        public static System.Guid RMS_DEMAND = new System.Guid(133130400, -24587, 4562, 179, 11, 0, 96, 8, 179, 113, 131);
        /// <summary>
        /// ANSI_TDF and K_FACTOR are a two-member family, declared with the higher first argument
        /// (-2021209583) second.
        /// </summary>
        public static System.Guid ANSI_TDF = new System.Guid(-2021209584, -28397, 4563, 185, 48, 0, 80, 218, 43, 31, 77);
        public static System.Guid K_FACTOR = new System.Guid(-2021209583, -28397, 4563, 185, 48, 0, 80, 218, 43, 31, 77);
        /// <summary>
        /// TDD is the lowest value, -204335385, of the family introduced at TOTAL_THD_RMS.
        /// </summary>
        public static System.Guid TDD = new System.Guid(-204335385, 10917, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        /// <summary>
        /// RMS_PEAK_DEMAND (1927817796) shares its other arguments with S_PEAK_DEMAND,
        /// Q_PEAK_DEMAND and P_PEAK_DEMAND, which are declared below in descending order
        /// 1927817795, 1927817794, 1927817793.
        /// </summary>
        public static System.Guid RMS_PEAK_DEMAND = new System.Guid(1927817796, 13164, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        /// <summary>
        /// P, Q, S, PF and DF all fall in the first family, with first arguments -1498211615,
        /// -1498211612, -1498211610, -1498211613 and -1498211629.
        /// </summary>
        public static System.Guid P = new System.Guid(-1498211615, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid Q = new System.Guid(-1498211612, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid S = new System.Guid(-1498211610, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid PF = new System.Guid(-1498211613, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        public static System.Guid DF = new System.Guid(-1498211629, -19375, 4561, 174, 23, 0, 96, 8, 58, 38, 40);
        /// <summary>
        /// The plain demand fields continue the 133130400 family in consecutive order from
        /// 133130401 to 133130405.
        /// </summary>
        public static System.Guid P_DEMAND = new System.Guid(133130401, -24587, 4562, 179, 11, 0, 96, 8, 179, 113, 131);
        public static System.Guid Q_DEMAND = new System.Guid(133130402, -24587, 4562, 179, 11, 0, 96, 8, 179, 113, 131);
        public static System.Guid S_DEMAND = new System.Guid(133130403, -24587, 4562, 179, 11, 0, 96, 8, 179, 113, 131);
        public static System.Guid DF_DEMAND = new System.Guid(133130404, -24587, 4562, 179, 11, 0, 96, 8, 179, 113, 131);
        public static System.Guid PF_DEMAND = new System.Guid(133130405, -24587, 4562, 179, 11, 0, 96, 8, 179, 113, 131);
        /// <summary>
        /// Opens a family whose first arguments in this class span 1731003136 to 1731003160 across
        /// 23 fields sharing 30736, 4564; its members are interleaved with other families, so
        /// declaration order does not follow numeric order.
        /// </summary>
        public static System.Guid P_PRED_DEMAND = new System.Guid(1731003141, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid Q_PRED_DEMAND = new System.Guid(1731003142, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid S_PRED_DEMAND = new System.Guid(1731003143, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid P_CO_Q_DEMAND = new System.Guid(1731003146, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid P_CO_S_DEMAND = new System.Guid(1731003147, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid Q_CO_P_DEMAND = new System.Guid(1731003149, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid Q_CO_S_DEMAND = new System.Guid(1731003150, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        /// <summary>
        /// These two CO fields come from the 133130400 family while the CO fields around them come
        /// from the 1731003136 family, so the family cannot be predicted from the name.
        /// </summary>
        public static System.Guid DF_CO_S_DEMAND = new System.Guid(133130413, -24587, 4562, 179, 11, 0, 96, 8, 179, 113, 131);
        public static System.Guid PF_CO_S_DEMAND = new System.Guid(133130414, -24587, 4562, 179, 11, 0, 96, 8, 179, 113, 131);
        public static System.Guid PF_CO_P_DEMAND = new System.Guid(1731003144, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid PF_CO_Q_DEMAND = new System.Guid(1731003145, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid ANGLE_FUND = new System.Guid(1731003151, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid Q_FUND = new System.Guid(1731003152, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid PF_VECTOR = new System.Guid(1731003153, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid DF_VECTOR = new System.Guid(1731003154, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid S_VECTOR = new System.Guid(1731003156, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid S_VECTOR_FUND = new System.Guid(1731003157, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid S_FUND = new System.Guid(1731003158, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid S_CO_P_DEMAND = new System.Guid(1731003159, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid S_CO_Q_DEMAND = new System.Guid(1731003160, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        /// <summary>
        /// PF_ARITH through S_ARITH_FUND form a four-member family, 473561856 to 473561859, with
        /// the negative middle short -22870.
        /// </summary>
        public static System.Guid PF_ARITH = new System.Guid(473561856, -22870, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid DF_ARITH = new System.Guid(473561857, -22870, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid S_ARITH = new System.Guid(473561858, -22870, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid S_ARITH_FUND = new System.Guid(473561859, -22870, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        /// <summary>
        /// Declared in descending order of first argument; code that indexes them by value must not
        /// assume ascending declaration.
        /// </summary>
        public static System.Guid S_PEAK_DEMAND = new System.Guid(1927817795, 13164, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid Q_PEAK_DEMAND = new System.Guid(1927817794, 13164, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid P_PEAK_DEMAND = new System.Guid(1927817793, 13164, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        /// <summary>
        /// Also in the STATUS family: -1205117824 here and -1205117823 for the next field.
        /// </summary>
        public static System.Guid P_HARMONIC = new System.Guid(-1205117824, 21959, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid P_HARMONIC_UNSIGNED = new System.Guid(-1205117823, 21959, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        /// <summary>
        /// Standalone value, while Q_FUND and S_FUND belong to the 1731003136 family.
        /// </summary>
        public static System.Guid P_FUND = new System.Guid(484287605, 7867, 17112, 128, 135, 208, 27, 11, 92, 250, 151);
        /// <summary>
        /// P_INTG through S_INTG take 133130406 to 133130412, but Q_INTG_NEG (133130411) is
        /// declared after Q_INTG_NEG_FUND.
        /// </summary>
        public static System.Guid P_INTG = new System.Guid(133130406, -24587, 4562, 179, 11, 0, 96, 8, 179, 113, 131);
        public static System.Guid P_INTG_POS = new System.Guid(133130407, -24587, 4562, 179, 11, 0, 96, 8, 179, 113, 131);
        /// <summary>
        /// The _FUND integration fields use the 1731003136 family (1731003136, 1731003137,
        /// 1731003139, 1731003140) instead of the family of their non-FUND counterparts.
        /// </summary>
        public static System.Guid P_INTG_POS_FUND = new System.Guid(1731003136, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid P_INTG_NEG = new System.Guid(133130408, -24587, 4562, 179, 11, 0, 96, 8, 179, 113, 131);
        public static System.Guid P_INTG_NEG_FUND = new System.Guid(1731003137, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid Q_INTG = new System.Guid(133130409, -24587, 4562, 179, 11, 0, 96, 8, 179, 113, 131);
        public static System.Guid Q_INTG_POS = new System.Guid(133130410, -24587, 4562, 179, 11, 0, 96, 8, 179, 113, 131);
        public static System.Guid Q_INTG_POS_FUND = new System.Guid(1731003139, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid Q_INTG_NEG_FUND = new System.Guid(1731003140, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid Q_INTG_NEG = new System.Guid(133130411, -24587, 4562, 179, 11, 0, 96, 8, 179, 113, 131);
        public static System.Guid S_INTG = new System.Guid(133130412, -24587, 4562, 179, 11, 0, 96, 8, 179, 113, 131);
        public static System.Guid S_INTG_FUND = new System.Guid(1731003155, 30736, 4564, 164, 179, 68, 69, 83, 84, 0, 0);
        /// <summary>
        /// Twelve fields in consecutive declaration order whose first argument rises by one each
        /// time, from -258430560 (P_IVL_INTG) to -258430549 (S_IVL_INTG_FUND), all sharing 16100,
        /// 4565.
        /// </summary>
        public static System.Guid P_IVL_INTG = new System.Guid(-258430560, 16100, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid P_IVL_INTG_POS = new System.Guid(-258430559, 16100, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid P_IVL_INTG_POS_FUND = new System.Guid(-258430558, 16100, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid P_IVL_INTG_NEG = new System.Guid(-258430557, 16100, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid P_IVL_INTG_NEG_FUND = new System.Guid(-258430556, 16100, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid Q_IVL_INTG = new System.Guid(-258430555, 16100, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid Q_IVL_INTG_POS = new System.Guid(-258430554, 16100, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid Q_IVL_INTG_POS_FUND = new System.Guid(-258430553, 16100, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid Q_IVL_INTG_NEG_FUND = new System.Guid(-258430552, 16100, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid Q_IVL_INTG_NEG = new System.Guid(-258430551, 16100, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid S_IVL_INTG = new System.Guid(-258430550, 16100, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        public static System.Guid S_IVL_INTG_FUND = new System.Guid(-258430549, 16100, 4565, 164, 179, 68, 69, 83, 84, 0, 0);
        /// <summary>
        /// LINEAR (-750273951) and ROTATIONAL (-750273950) complete the five-member family
        /// introduced with QAXIS.
        /// </summary>
        public static System.Guid LINEAR = new System.Guid(-750273951, -7348, 4564, 130, 217, 0, 224, 152, 114, 160, 148);
        /// <summary>
        /// VELOCITY, ACCELERATION and JERK each have unrelated arguments and share no family.
        /// </summary>
        public static System.Guid VELOCITY = new System.Guid(60461022, -27642, 19445, 183, 182, 175, 17, 99, 109, 57, 159);
        public static System.Guid ACCELERATION = new System.Guid(1342226778, 11877, 19590, 145, 158, 52, 60, 95, 170, 6, 76);
        public static System.Guid JERK = new System.Guid(1614991843, -5418, 18575, 172, 84, 252, 30, 29, 133, 253, 249);
        public static System.Guid ROTATIONAL = new System.Guid(-750273950, -7348, 4564, 130, 217, 0, 224, 152, 114, 160, 148);
        /// <summary>
        /// TEMPERATURE and REL_HUMIDITY are standalone values.
        /// </summary>
        public static System.Guid TEMPERATURE = new System.Guid(2129107452, 6629, 16453, 128, 187, 164, 73, 182, 29, 201, 3);
        public static System.Guid REL_HUMIDITY = new System.Guid(907109820, -25780, 19985, 142, 232, 137, 125, 197, 65, 230, 109);
        /// <summary>
        /// The six base fields from RESISTANCE to ADMITTANCE are all standalone, with no shared
        /// trailing arguments.
        /// </summary>
        public static System.Guid RESISTANCE = new System.Guid(472207666, -1350, 17575, 156, 174, 140, 232, 88, 81, 183, 62);
        public static System.Guid REACTANCE = new System.Guid(-2044231585, -13445, 18497, 148, 35, 124, 110, 61, 180, 173, 73);
        public static System.Guid IMPEDANCE = new System.Guid(1276770802, -7529, 20469, 130, 95, 145, 229, 152, 249, 40, 86);
        public static System.Guid CONDUCTANCE = new System.Guid(-1361142432, 22813, 17350, 157, 24, 250, 52, 224, 140, 214, 63);
        public static System.Guid SUSCEPTANCE = new System.Guid(-1644575398, -13276, 19918, 143, 158, 158, 249, 233, 28, 149, 196);
        public static System.Guid ADMITTANCE = new System.Guid(1961172579, -21349, 17401, 133, 153, 30, 103, 96, 53, 177, 75);
        /// <summary>
        /// The _SPOS, _SNEG and _SZERO variants are also standalone and share nothing with SPOS,
        /// SNEG or SZERO, so a variant cannot be derived from a base field plus a suffix field.
        /// </summary>
        public static System.Guid RESISTANCE_SPOS = new System.Guid(26358083, 15921, 19429, 155, 84, 146, 16, 156, 56, 138, 155);
        public static System.Guid REACTANCE_SPOS = new System.Guid(614743899, -22858, 17774, 190, 71, 167, 18, 68, 188, 215, 188);
        public static System.Guid IMPEDANCE_SPOS = new System.Guid(656620091, 23078, 17217, 176, 152, 21, 65, 103, 84, 209, 78);
        public static System.Guid CONDUCTANCE_SPOS = new System.Guid(39332716, -23877, 17194, 153, 235, 201, 187, 168, 237, 165, 237);
        public static System.Guid SUSCEPTANCE_SPOS = new System.Guid(643738289, -17337, 17521, 146, 11, 139, 145, 225, 147, 134, 244);
        public static System.Guid ADMITTANCE_SPOS = new System.Guid(-843065840, -29828, 16537, 148, 147, 150, 35, 121, 61, 10, 232);
        public static System.Guid RESISTANCE_SNEG = new System.Guid(1685961948, 18561, 17721, 165, 107, 252, 61, 0, 14, 198, 108);
        public static System.Guid REACTANCE_SNEG = new System.Guid(-1878453486, 28267, 17475, 162, 182, 212, 3, 81, 176, 11, 161);
        public static System.Guid IMPEDANCE_SNEG = new System.Guid(817621323, -21889, 19513, 149, 122, 184, 131, 119, 254, 227, 128);
        public static System.Guid CONDUCTANCE_SNEG = new System.Guid(-594308397, -4664, 16609, 168, 229, 30, 178, 105, 51, 89, 69);
        public static System.Guid SUSCEPTANCE_SNEG = new System.Guid(865831673, -3808, 17201, 185, 212, 171, 202, 156, 190, 173, 135);
        public static System.Guid ADMITTANCE_SNEG = new System.Guid(1134998012, -28935, 18476, 160, 173, 19, 27, 180, 128, 143, 162);
        /// <summary>
        /// Same pattern for the _SZERO group: six unrelated values, each matched only as a whole.
        /// </summary>
        public static System.Guid RESISTANCE_SZERO = new System.Guid(-409329532, 22307, 17957, 188, 69, 194, 34, 41, 236, 105, 238);
        public static System.Guid REACTANCE_SZERO = new System.Guid(783066194, 23012, 17404, 162, 216, 98, 109, 47, 37, 13, 85);
        public static System.Guid IMPEDANCE_SZERO = new System.Guid(-1172222110, 912, 18627, 136, 234, 68, 158, 196, 24, 43, 188);
        public static System.Guid CONDUCTANCE_SZERO = new System.Guid(204111462, -23313, 20172, 137, 149, 220, 101, 52, 197, 104, 61);
        public static System.Guid SUSCEPTANCE_SZERO = new System.Guid(1390880484, -6745, 19351, 137, 119, 209, 131, 199, 126, 35, 117);
        public static System.Guid ADMITTANCE_SZERO = new System.Guid(2031851781, -23310, 18477, 162, 182, 19, 110, 33, 183, 202, 14);
        /// <summary>
        /// Standalone value with no relation to any family above.
        /// </summary>
        public static System.Guid SOLAR_IRRADIANCE = new System.Guid(2013351564, -7331, 20103, 169, 21, 243, 251, 104, 164, 207, 142);
        ////////// IEC 61000-4-30 CLASS A codes //////////
        public static System.Guid FLAGGING = new System.Guid(707856985, 15605, 19398, 177, 180, 38, 2, 0, 92, 0, 194);
        /// <summary>
        /// Shares no argument with FLAGGING, so code accepting either must compare against both
        /// fields.
        /// </summary>
        public static System.Guid FLAGGING_IEC_61000_4_30 = new System.Guid(1607738282, -8636, 18963, 191, 91, 175, 150, 33, 188, 111, 250);
        ////////// Acoustic Monitoring codes //////////
        public static System.Guid SOUND_ABSORPTION = new System.Guid(-1855976947, -7448, 17386, 158, 144, 202, 113, 71, 86, 225, 114);
        /// <summary>
        /// PRESSURE and PRESSURE_ATMOSPHERIC are unrelated values despite the common name stem.
        /// </summary>
        public static System.Guid PRESSURE = new System.Guid(1112379802, -19870, 17622, 130, 5, 147, 110, 173, 60, 5, 18);
        public static System.Guid PRESSURE_ATMOSPHERIC = new System.Guid(-307739869, -31907, 16676, 179, 203, 152, 116, 200, 198, 191, 153);
    }
}
