/*
 * Defines the numeric alarm codes used by this class, a small trigger-mode enum, and a holder that
 * pairs an alarm code with its display text. It also has a method that turns the alarm codes of
 * ten device families into one flat list of labels. Enum members that share a name prefix sit
 * together in one numeric range. GetListOfData walks the families in a fixed order. For each
 * family it writes the family name, then one label for each code GetAvailableTypesTest reports,
 * with the text coming from AlarmTypeToStringTest.
 */
using QUADETOR.Lib;
using System.Collections.Generic;

namespace QUADETOR.Remoting.Structures 
{
    public partial class AlarmsTypes
    {

        #region vnorer
        /// <summary>
        /// Static, so the resource lookup runs once, when the type is initialized; each text is
        /// captured then, and later changes to the current culture don't change these strings.
        /// </summary>
        static private string Every = Resources.GlobalTR.EveryTime;
        static private string First = Resources.GlobalTR.WhenFirstNoticed;

        /// <summary>
        /// Pairs an alarm code with the text shown for it and a quantity string. Because ToString
        /// returns the alias, anything that formats the object through ToString shows the alias
        /// rather than the enum name.
        /// </summary>
        public class AlarmTypeAndString 
        {
            public AlarmTypes AlarmTypes { get; set; }
            public string AlarmTypesAlias { get; set; }
            /// <summary>
            /// A plain string; nothing here parses or checks it.
            /// </summary>
            public string quantity { get; set; }

            /// <summary>
            /// Stores the three arguments unchanged; none is validated, so a null alias or quantity
            /// is kept as given.
            /// </summary>
            public AlarmTypeAndString(AlarmTypes at, string ata, string q)
            {
                this.AlarmTypes = at;
                this.AlarmTypesAlias = ata;
                this.quantity = q;
            }

            /// <summary>
            /// Leaves AlarmTypes at 0, which matches no named AlarmTypes member, and both strings
            /// null, so ToString returns null until AlarmTypesAlias is set.
            /// </summary>
            public AlarmTypeAndString() { }

            /// <summary>
            /// Returns only the alias; neither the code nor the quantity appears in the text.
            /// </summary>
            public override string ToString()
            {
                return AlarmTypesAlias;
            }
        }

        /// <summary>
        /// Trigger mode; NotSet is 0, so a default-initialized field of this type reads as NotSet.
        /// </summary>
        public enum TriggerAt
        {
            NotSet = 0,
            Every = 1,
            First = 2,
            /// <summary>
            /// Given an explicit 99, well clear of the working values 1 and 2.
            /// </summary>
            Invalid = 99
        }

        /// <summary>
        /// Members either get an explicit number or take the previous member's value plus one.
        /// Inside the implicit runs the line order therefore sets the values: inserting or removing
        /// a member renumbers everything after it, up to the next explicit value.
        /// </summary>
        public enum AlarmTypes
        {
            /// <summary>
            /// Listed first but numbered 9999, far above every other code, so its position has no
            /// effect on the values that follow.
            /// </summary>
            Invalid = 9999,
            /// <summary>
            /// NOVAR codes start at 801. The NOVAR_1, NOVAR_2 and NOVAR_3 blocks reuse the same
            /// last two digits 100, 200 and 300 higher. For example CosFi is 822, 922, 1022 and
            /// 1122, and HarmI3 is 837, 937, 1037 and 1137.
            /// </summary>
            NOVAR_uC = 801,
            NOVAR_u50C = 802,
            NOVAR_iC = 803,
            NOVAR_i50C = 804,
            NOVAR_iRC = 805,
            NOVAR_iIC = 806,
            NOVAR_fiC = 807,
            NOVAR_ThdIC = 808,
            NOVAR_ThdUC = 809,
            NOVAR_frC = 810,
            NOVAR_chlC = 811,
            NOVAR_deltaIC = 812,
            NOVAR_TC = 813,
            NOVAR_Pfh3PC = 814,
            NOVAR_Qfh3PC = 815,
            NOVAR_Sfh3PC = 816,
            NOVAR_S3PC = 817,
            NOVAR_Input = 818,
            NOVAR_Phase1 = 819,
            NOVAR_Phase2 = 820,
            NOVAR_Phase3 = 821,
            NOVAR_CosFi = 822,
            NOVAR_relayState1 = 823,
            NOVAR_relayState2 = 824,
            NOVAR_relayState3 = 825,
            NOVAR_relayState4 = 826,
            NOVAR_relayState5 = 827,
            NOVAR_relayState6 = 828,
            NOVAR_relayState7 = 829,
            NOVAR_relayState8 = 830,
            NOVAR_relayState9 = 831,
            NOVAR_relayState10 = 832,
            NOVAR_relayState11 = 833,
            NOVAR_relayState12 = 834,
            NOVAR_relayState13 = 835,
            NOVAR_relayState14 = 836,
            NOVAR_HarmI3 = 837,
            NOVAR_HarmI5 = 838,
            NOVAR_HarmI7 = 839,
            NOVAR_HarmI9 = 840,
            NOVAR_HarmI11 = 841,
            NOVAR_HarmI13 = 842,
            NOVAR_HarmI15 = 843,
            NOVAR_HarmI17 = 844,
            NOVAR_HarmI19 = 845,

            NOVAR_HarmU3 = 846,
            NOVAR_HarmU5 = 847,
            NOVAR_HarmU7 = 848,
            NOVAR_HarmU9 = 849,
            NOVAR_HarmU11 = 850,
            NOVAR_HarmU13 = 851,
            NOVAR_HarmU15 = 852,
            NOVAR_HarmU17 = 853,
            NOVAR_HarmU19 = 854,

            NOVAR_NovarPhase = 855,
            NOVAR_Unom = 856,

            /// <summary>
            /// Only the suffixes listed here are repeated from the NOVAR block, so 909–921, 923–936
            /// and 946–954 remain unassigned; the same gaps recur in the 1000 and 1100 blocks.
            /// </summary>
            NOVAR_1_uC = 901,
            NOVAR_1_u50C = 902,
            NOVAR_1_iC = 903,
            NOVAR_1_i50C = 904,
            NOVAR_1_iRC = 905,
            NOVAR_1_iIC = 906,
            NOVAR_1_fiC = 907,
            NOVAR_1_ThdIC = 908,

            NOVAR_1_CosFi = 922,

            NOVAR_1_HarmI3 = 937
                        ,
            NOVAR_1_HarmI5 = 938
                        ,
            NOVAR_1_HarmI7 = 939
                        ,
            NOVAR_1_HarmI9 = 940
                        ,
            NOVAR_1_HarmI11 = 941
                        ,
            NOVAR_1_HarmI13 = 942
                        ,
            NOVAR_1_HarmI15 = 943
                        ,
            NOVAR_1_HarmI17 = 944
                        ,
            NOVAR_1_HarmI19 = 945,
            NOVAR_1_NovarPhase = 955
                        ,
            NOVAR_1_Unom = 956,
            NOVAR_2_uC = 1001,
            NOVAR_2_u50C = 1002,
            NOVAR_2_iC = 1003,
            NOVAR_2_i50C = 1004,
            NOVAR_2_iRC = 1005,
            NOVAR_2_iIC = 1006,
            NOVAR_2_fiC = 1007,
            NOVAR_2_ThdIC = 1008,
            NOVAR_2_CosFi = 1022,
            NOVAR_2_HarmI3 = 1037
                        ,
            NOVAR_2_HarmI5 = 1038
                        ,
            NOVAR_2_HarmI7 = 1039
                        ,
            NOVAR_2_HarmI9 = 1040
                        ,
            NOVAR_2_HarmI11 = 1041
                        ,
            NOVAR_2_HarmI13 = 1042
                        ,
            NOVAR_2_HarmI15 = 1043
                        ,
            NOVAR_2_HarmI17 = 1044
                        ,
            NOVAR_2_HarmI19 = 1045
                        ,
            NOVAR_2_NovarPhase = 1055
                        ,
            NOVAR_2_Unom = 1056,
            NOVAR_3_uC = 1101,
            NOVAR_3_u50C = 1102,
            NOVAR_3_iC = 1103,
            NOVAR_3_i50C = 1104,
            NOVAR_3_iRC = 1105,
            NOVAR_3_iIC = 1106,
            NOVAR_3_fiC = 1107,
            NOVAR_3_ThdIC = 1108,
            NOVAR_3_CosFi = 1122,
            NOVAR_3_HarmI3 = 1137
                        ,
            NOVAR_3_HarmI5 = 1138
                        ,
            NOVAR_3_HarmI7 = 1139
                        ,
            NOVAR_3_HarmI9 = 1140
                        ,
            NOVAR_3_HarmI11 = 1141
                        ,
            NOVAR_3_HarmI13 = 1142
                        ,
            NOVAR_3_HarmI15 = 1143
                        ,
            NOVAR_3_HarmI17 = 1144
                        ,
            NOVAR_3_HarmI19 = 1145
                        ,
            NOVAR_3_NovarPhase = 1155
                        ,
            NOVAR_3_Unom = 1156
                        ,
            /// <summary>
            /// SMYZ codes take 601–632, each one given explicitly.
            /// </summary>
            SMYZ_Cos1c = 601
                        ,
            SMYZ_Cos2c = 602
                        ,
            SMYZ_Cos3c = 603
                        ,
            SMYZ_Frc = 604,
            SMYZ_I1c = 605,
            SMYZ_I2c = 606,
            SMYZ_I3c = 607,
            SMYZ_P1c = 608,
            SMYZ_P2c = 609,
            SMYZ_P3c = 610,
            SMYZ_PF1c = 611,
            SMYZ_PF2c = 612,
            SMYZ_PF3c = 613,
            SMYZ_Q1c = 614,
            SMYZ_Q2c = 615,
            SMYZ_Q3c = 616,
            SMYZ_S1c = 617,
            SMYZ_S2c = 618,
            SMYZ_S3c = 619,
            SMYZ_Tc = 620,
            SMYZ_ThdI1c = 621,
            SMYZ_ThdI2c = 622,
            SMYZ_ThdI3c = 623,
            SMYZ_ThdU1c = 624,
            SMYZ_ThdU2c = 625,
            SMYZ_ThdU3c = 626,
            SMYZ_U1c = 627,
            SMYZ_U2c = 628,
            SMYZ_U3c = 629,
            SMYZ_Upp1c = 630,
            SMYZ_Upp2c = 631,
            SMYZ_Upp3c = 632,

            /// <summary>
            /// SMD_iL codes are 701–703, just below the analog run that starts at 710.
            /// </summary>
            SMD_iL_0 = 701,
            SMD_iL_4 = 702,
            SMD_iL_8 = 703,

            /// <summary>
            /// Only AnalogI_0 is numbered and the rest count up from it, giving AnalogI_0–7 =
            /// 710–717.
            /// </summary>
            AnalogI_0 = 710,
            AnalogI_1,
            AnalogI_2,
            AnalogI_3,
            AnalogI_4,
            AnalogI_5,
            AnalogI_6,
            AnalogI_7,

            /// <summary>
            /// Continues from AnalogI_7 (717), so AnalogO_0 is 718 and AnalogO_7 is 725; adding an
            /// input member above would shift every AnalogO value.
            /// </summary>
            AnalogO_0,
            AnalogO_1,
            AnalogO_2,
            AnalogO_3,
            AnalogO_4,
            AnalogO_5,
            AnalogO_6,
            AnalogO_7,


            /// <summary>
            /// Explicit values again, so these three take 102–104 rather than continuing from 725.
            /// </summary>
            Power3p = 102,
            Debug = 103,
            Other = 104,

            /// <summary>
            /// b0–b15 take 201–216, and in0–in15 continue at 217–232; every value is written out.
            /// </summary>
            b0 = 201,
            b1 = 202,
            b2 = 203,
            b3 = 204,
            b4 = 205,
            b5 = 206,
            b6 = 207,
            b7 = 208,
            b8 = 209,
            b9 = 210,
            b10 = 211,
            b11 = 212,
            b12 = 213,
            b13 = 214,
            b14 = 215,
            b15 = 216,
            in0 = 217,
            in1 = 218,
            in2 = 219,
            in3 = 220,
            in4 = 221,
            in5 = 222,
            in6 = 223,
            in7 = 224,
            in8 = 225,
            in9 = 226,
            in10 = 227,
            in11 = 228,
            in12 = 229,
            in13 = 230,
            in14 = 231,
            in15 = 232,
            /// <summary>
            /// SMLMN codes are explicit and run from 301 to 340.
            /// </summary>
            SMLMN_uLN1C = 301,
            SMLMN_uLN2C = 302,
            SMLMN_uLN3C = 303,
            SMLMN_uLL1C = 304,
            SMLMN_uLL2C = 305,
            SMLMN_uLL3C = 306,
            SMLMN_uTHD1C = 307,
            SMLMN_uTHD2C = 308,
            SMLMN_uTHD3C = 309,
            SMLMN_iTHD1C = 310,
            SMLMN_iTHD2C = 311,
            SMLMN_iTHD3C = 312,
            SMLMN_uTHDA1C = 313,
            SMLMN_uTHDA2C = 314,
            SMLMN_uTHDA3C = 315,
            SMLMN_i1C = 316,
            SMLMN_i2C = 317,
            SMLMN_i3C = 318,
            SMLMN_i4C = 319,

            SMLMN_p1C = 320,
            SMLMN_p2C = 321,
            SMLMN_p3C = 322,
            SMLMN_p3PC = 323,
            SMLMN_PF1C = 324,
            SMLMN_PF2C = 325,
            SMLMN_PF3C = 326,
            SMLMN_PF3PC = 327,
            SMLMN_S1C = 328,
            SMLMN_S2C = 329,
            SMLMN_S3C = 330,
            SMLMN_S3PC = 331,
            SMLMN_var1C = 332,
            SMLMN_var2C = 333,
            SMLMN_var3C = 334,
            SMLMN_var3PC = 335,
            SMLMN_fi1C = 336,
            SMLMN_fi2C = 337,
            SMLMN_fi3C = 338,
            SMLMN_frequencyc = 339,
            SMLMN_temperaturec = 340,
            /// <summary>
            /// Starts a long implicit run. The four-member groups come first: uLL 401–404, uLN
            /// 405–408, uTHD 409–412, iTHD 413–416, pst 417–420 and plt 421–424.
            /// </summary>
            uLL_0 = 401,
            uLL_1,
            uLL_2,
            uLL_3,
            uLN_0,
            uLN_1,
            uLN_2,
            uLN_3,
            uTHD_0,
            uTHD_1,
            uTHD_2,
            uTHD_3,
            iTHD_0,
            iTHD_1,
            iTHD_2,
            iTHD_3,
            pst_0,
            pst_1,
            pst_2,
            pst_3,
            plt_0,
            plt_1,
            plt_2,
            plt_3,
            /// <summary>
            /// Groups grow from four members to five here, so pwr is 425–429 and the following
            /// groups run up to CosFi at 465–469. Every later value depends on these group sizes.
            /// </summary>
            pwr_0,
            pwr_1,
            pwr_2,
            pwr_3,
            pwr_4,
            pwrfh_0,
            pwrfh_1,
            pwrfh_2,
            pwrfh_3,
            pwrfh_4,
            var_0,
            var_1,
            var_2,
            var_3,
            var_4,
            varfh_0,
            varfh_1,
            varfh_2,
            varfh_3,
            varfh_4,
            iL_0,
            iL_1,
            iL_2,
            iL_3,
            iL_4,
            D_0,
            D_1,
            D_2,
            D_3,
            D_4,
            S_0,
            S_1,
            S_2,
            S_3,
            S_4,
            PF_0,
            PF_1,
            PF_2,
            PF_3,
            PF_4,
            CosFi_0,
            CosFi_1,
            CosFi_2,
            CosFi_3,
            CosFi_4,
            /// <summary>
            /// Gets 470 because it follows CosFi_4 (469); Analog then gets 471.
            /// </summary>
            frekvence,
            Analog

            ,
            /// <summary>
            /// The explicit 1201 restarts numbering, and the rest of the UNI run is implicit.
            /// UNIUuLL has three members (1201–1203). Each following U group and UNIIiTHD has
            /// eight, running from UNIUuLN at 1204–1211 to UNIUpinst at 1244–1251.
            /// </summary>
            UNIUuLL_0 = 1201
                        ,
            UNIUuLL_1
                        ,
            UNIUuLL_2
                        ,
            UNIUuLN_0
                        ,
            UNIUuLN_1
                        ,
            UNIUuLN_2
                        ,
            UNIUuLN_3
                        ,
            UNIUuLN_4
                        ,
            UNIUuLN_5
                        ,
            UNIUuLN_6
                        ,
            UNIUuLN_7
                        ,
            UNIUuTHD_0
                        ,
            UNIUuTHD_1
                        ,
            UNIUuTHD_2
                        ,
            UNIUuTHD_3
                        ,
            UNIUuTHD_4
                        ,
            UNIUuTHD_5
                        ,
            UNIUuTHD_6
                        ,
            UNIUuTHD_7
                        ,
            UNIIiTHD_0
                        ,
            UNIIiTHD_1
                        ,
            UNIIiTHD_2
                        ,
            UNIIiTHD_3
                        ,
            UNIIiTHD_4
                        ,
            UNIIiTHD_5
                        ,
            UNIIiTHD_6
                        ,
            UNIIiTHD_7
                        ,
            UNIUpst_0
                        ,
            UNIUpst_1
                        ,
            UNIUpst_2
                        ,
            UNIUpst_3
                        ,
            UNIUpst_4
                        ,
            UNIUpst_5
                        ,
            UNIUpst_6
                        ,
            UNIUpst_7
                        ,
            UNIUplt_0
                        ,
            UNIUplt_1
                        ,
            UNIUplt_2
                        ,
            UNIUplt_3
                        ,
            UNIUplt_4
                        ,
            UNIUplt_5
                        ,
            UNIUplt_6
                        ,
            UNIUplt_7
                        ,
            UNIUpinst_0
                        ,
            UNIUpinst_1
                        ,
            UNIUpinst_2
                        ,
            UNIUpinst_3
                        ,
            UNIUpinst_4
                        ,
            UNIUpinst_5
                        ,
            UNIUpinst_6
                        ,
            UNIUpinst_7
                        ,
            /// <summary>
            /// Nine-member groups start here: UNIIpwr is 1252–1260, UNIIpwrfh 1261–1269, UNIIvar
            /// 1270–1278 and UNIIvarfh 1279–1287.
            /// </summary>
            UNIIpwr_0
                        ,
            UNIIpwr_1
                        ,
            UNIIpwr_2
                        ,
            UNIIpwr_3
                        ,
            UNIIpwr_4
                        ,
            UNIIpwr_5
                        ,
            UNIIpwr_6
                        ,
            UNIIpwr_7
                        ,
            UNIIpwr_8
                        ,
            UNIIpwrfh_0
                        ,
            UNIIpwrfh_1
                        ,
            UNIIpwrfh_2
                        ,
            UNIIpwrfh_3
                        ,
            UNIIpwrfh_4
                        ,
            UNIIpwrfh_5
                        ,
            UNIIpwrfh_6
                        ,
            UNIIpwrfh_7
                        ,
            UNIIpwrfh_8
                        ,
            UNIIvar_0
                        ,
            UNIIvar_1
                        ,
            UNIIvar_2
                        ,
            UNIIvar_3
                        ,
            UNIIvar_4
                        ,
            UNIIvar_5
                        ,
            UNIIvar_6
                        ,
            UNIIvar_7
                        ,
            UNIIvar_8
                        ,
            UNIIvarfh_0
                        ,
            UNIIvarfh_1
                        ,
            UNIIvarfh_2
                        ,
            UNIIvarfh_3
                        ,
            UNIIvarfh_4
                        ,
            UNIIvarfh_5
                        ,
            UNIIvarfh_6
                        ,
            UNIIvarfh_7
                        ,
            UNIIvarfh_8
                        ,
            /// <summary>
            /// UNIIiL has only eight members (1288–1295), so UNIID starts at 1296, and UNIIS,
            /// UNIIPF and UNIICosFi follow at 1305, 1314 and 1323.
            /// </summary>
            UNIIiL_0
                        ,
            UNIIiL_1
                        ,
            UNIIiL_2
                        ,
            UNIIiL_3
                        ,
            UNIIiL_4
                        ,
            UNIIiL_5
                        ,
            UNIIiL_6
                        ,
            UNIIiL_7
                        ,
            UNIID_0
                        ,
            UNIID_1
                        ,
            UNIID_2
                        ,
            UNIID_3
                        ,
            UNIID_4
                        ,
            UNIID_5
                        ,
            UNIID_6
                        ,
            UNIID_7
                        ,
            UNIID_8
                        ,
            UNIIS_0
                        ,
            UNIIS_1
                        ,
            UNIIS_2
                        ,
            UNIIS_3
                        ,
            UNIIS_4
                        ,
            UNIIS_5
                        ,
            UNIIS_6
                        ,
            UNIIS_7
                        ,
            UNIIS_8
                        ,
            UNIIPF_0
                        ,
            UNIIPF_1
                        ,
            UNIIPF_2
                        ,
            UNIIPF_3
                        ,
            UNIIPF_4
                        ,
            UNIIPF_5
                        ,
            UNIIPF_6
                        ,
            UNIIPF_7
                        ,
            UNIIPF_8
                        ,
            UNIICosFi_0
                        ,
            UNIICosFi_1
                        ,
            UNIICosFi_2
                        ,
            UNIICosFi_3
                        ,
            UNIICosFi_4
                        ,
            UNIICosFi_5
                        ,
            UNIICosFi_6
                        ,
            UNIICosFi_7
                        ,
            UNIICosFi_8
                        ,
            /// <summary>
            /// UNIXfrekvence is 1332 and UNIXAnalog is 1333, the highest codes apart from Invalid;
            /// none of these implicit values overlaps another block.
            /// </summary>
            UNIXfrekvence
                        ,
            UNIXAnalog
        }
        #endregion


        #region method

        /// <summary>
        /// Builds one flat list in which each device family adds its name and then one label per
        /// alarm code. The family order is NOVAR, SMYZ, SMLMN, SMC, PA33, SMP, SMC144, NRC, SMD,
        /// SMCA. The family names are string literals, not taken from EDeviceType, so renaming an
        /// enum member leaves them unchanged. No entry is flagged as a header, so names and labels
        /// can be told apart only by position or text.
        /// </summary>
        public List<string> GetListOfData()
        {
            List<AlarmTypes> aList = new List<AlarmTypes>();
            EDeviceType deviceType;
            List<string> labels = new List<string>();
            // The same string is passed by ref to every label call. Whatever one call leaves in it
            // goes into the next call, and this method never reads it, so the returned list holds
            // only the names and labels.
            string unit = "";

            // Each block sets deviceType first because the same variable is passed to both
            // GetAvailableTypesTest and AlarmTypeToStringTest. A family whose type list is empty
            // still adds its name.
            deviceType = EDeviceType.NOVAR;
            labels.Add("NOVAR");
            // The second argument is false in every block, and each code's label is built with the
            // same device type that produced the list.
            foreach (AlarmTypes alarmType in GetAvailableTypesTest(deviceType, false))
            {
                labels.Add(AlarmTypeToStringTest(deviceType, alarmType, ref unit));
            }

            // The SMYZ block follows NOVAR; its name entry is added before any of its labels, like
            // every other family.
            deviceType = EDeviceType.SMYZ;
            labels.Add("SMYZ");
            foreach (AlarmTypes alarmType in GetAvailableTypesTest(deviceType, false))
            {
                labels.Add(AlarmTypeToStringTest(deviceType, alarmType, ref unit));
            }

            deviceType = EDeviceType.SMLMN;
            labels.Add("SMLMN");
            foreach (AlarmTypes alarmType in GetAvailableTypesTest(deviceType, false))
            {
                labels.Add(AlarmTypeToStringTest(deviceType, alarmType, ref unit));
            }


            deviceType = EDeviceType.SMC;
            labels.Add("SMC");
            foreach (AlarmTypes alarmType in GetAvailableTypesTest(deviceType, false))
            {
                labels.Add(AlarmTypeToStringTest(deviceType, alarmType, ref unit));
            }

            deviceType = EDeviceType.PA33;
            labels.Add("PA33");
            foreach (AlarmTypes alarmType in GetAvailableTypesTest(deviceType, false))
            {
                labels.Add(AlarmTypeToStringTest(deviceType, alarmType, ref unit));
            }


            deviceType = EDeviceType.SMP;
            labels.Add("SMP");
            foreach (AlarmTypes alarmType in GetAvailableTypesTest(deviceType, false))
            {
                labels.Add(AlarmTypeToStringTest(deviceType, alarmType, ref unit));
            }


            deviceType = EDeviceType.SMC144;
            labels.Add("SMC144");
            foreach (AlarmTypes alarmType in GetAvailableTypesTest(deviceType, false))
            {
                labels.Add(AlarmTypeToStringTest(deviceType, alarmType, ref unit));
            }



            deviceType = EDeviceType.NRC;
            labels.Add("NRC");
            foreach (AlarmTypes alarmType in GetAvailableTypesTest(deviceType, false))
            {
                labels.Add(AlarmTypeToStringTest(deviceType, alarmType, ref unit));
            }

            // SMD comes after NRC and before SMCA; moving a block changes where that family's
            // entries appear in the result.
            deviceType = EDeviceType.SMD;
            labels.Add("SMD");
            foreach (AlarmTypes alarmType in GetAvailableTypesTest(deviceType, false))
            {
                labels.Add(AlarmTypeToStringTest(deviceType, alarmType, ref unit));
            }


            deviceType = EDeviceType.SMCA;
            labels.Add("SMCA");
            foreach (AlarmTypes alarmType in GetAvailableTypesTest(deviceType, false))
            {
                labels.Add(AlarmTypeToStringTest(deviceType, alarmType, ref unit));
            }


            // The result always has the ten family names plus the labels, with no deduplication,
            // so a code listed for two families appears under both.
            return labels;
        }

        #endregion
    }
}
