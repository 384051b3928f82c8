/*
 * Builds a DeviceTypeGenerator for one device type and hands it, group by group, the lists of
 * EDeviceType values that belong to that type. GetDevice first fills the generator's PropsType,
 * DeviceType, BaseName and UniqueSimbol from its arguments. It then switches on DeviceType and, in
 * the matching case, calls addDT_LineNameOption once per group, each time with a freshly built
 * array and the same generator passed by ref. Because every call shares that one ref variable,
 * each call sees whatever the earlier calls in the same case left in it, and the helper receives
 * the groups in the order they are listed. Types with an empty case, or with no case at all, come
 * back with only the four initial properties set.
 */
using System;

namespace QUADETOR.Lib
{
    public partial class CIdentificationI
    {
        public partial class DeviceTypeGenerator
        {
            #region Create set properties for funcion "GetDevice"  
            /// <summary>
            /// Static factory in which only DeviceType steers the result, by picking the switch
            /// case. PropsType, BaseName and UniqueSimbol are copied onto the new object and never
            /// read again inside this method. UniqueSimbol is optional, so callers that omit it get
            /// the default from the signature. No argument is checked here, so anything passed in
            /// reaches the object initializer as given.
            /// </summary>
            public static DeviceTypeGenerator GetDevice(EPropsType PropsType, EDeviceType DeviceType, String BaseName, String UniqueSimbol = "")
            {
                // The object initializer runs before the switch, so every path returns an object
                // carrying these four values: each case, each empty case, and each type the switch
                // does not list. The switch reads the DeviceType parameter, not the property set
                // here, so the case chosen cannot depend on what the property holds afterwards.
                DeviceTypeGenerator ret = new DeviceTypeGenerator { PropsType = PropsType, DeviceType = DeviceType, BaseName = BaseName, UniqueSimbol = UniqueSimbol };
                // There is no default branch. A DeviceType that matches none of the labels skips
                // every call and goes straight to the return. Labels stacked over one body share
                // it, so every type in a stack gets exactly the same sequence of groups. To give
                // one of them a different set, move that label out into a case of its own.
                switch (DeviceType)
                {
                    // DT1_SMP_SIMON_PLUS gets three two-value groups. Each pairs the 0 and 1
                    // variants of one DT2_SIMON_PLUS_ family: IS first, then D, then K. None of
                    // the three contains DT1_None.
                    case EDeviceType.DT1_SMP_SIMON_PLUS:
                        // Each call builds a new array with new[], and the compiler infers its
                        // element type as EDeviceType from the listed members. Passing ret by ref
                        // lets addDT_LineNameOption change the variable itself, not only the
                        // object it refers to. The next call therefore receives whatever this call
                        // left there, so swapping two calls changes what each one sees.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_SIMON_PLUS_IS0, EDeviceType.DT2_SIMON_PLUS_IS1 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_SIMON_PLUS_D0, EDeviceType.DT2_SIMON_PLUS_D1 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_SIMON_PLUS_K0, EDeviceType.DT2_SIMON_PLUS_K1 }, ref ret);
                        break;
                    // DT1_SMP_SIMON_PQ gets two groups, each made of DT1_None followed by one
                    // other member: DT2_SMP_T in the first group, DT2_SMP_Wifi in the second. In
                    // both arrays DT1_None is the first element the helper sees.
                    case EDeviceType.DT1_SMP_SIMON_PQ:
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMP_T }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMP_Wifi }, ref ret);
                        break;
                    // DT1_SMP_BRAVO gets four groups. Only the first lacks DT1_None; the other
                    // three start with it. The array sizes, in call order, are 12, 3, 2 and 3.
                    case EDeviceType.DT1_SMP_BRAVO:
                        // The twelve values break down as follows: 101S, 101W and 104W each appear
                        // as _0 and _1; 304 appears once; 332 appears as _0, _1, _2, _4 and _8.
                        // Worked count: 2 + 2 + 2 + 1 + 5 = 12.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_BRAVO_101S_0, EDeviceType.DT2_BRAVO_101S_1, EDeviceType.DT2_BRAVO_101W_0, EDeviceType.DT2_BRAVO_101W_1, EDeviceType.DT2_BRAVO_104W_0, EDeviceType.DT2_BRAVO_104W_1, EDeviceType.DT2_BRAVO_304, EDeviceType.DT2_BRAVO_332_0, EDeviceType.DT2_BRAVO_332_1, EDeviceType.DT2_BRAVO_332_2, EDeviceType.DT2_BRAVO_332_4, EDeviceType.DT2_BRAVO_332_8 }, ref ret);
                        // DT2_BRAVO_PT100 and DT2_BRAVO_A share one group, so for this type they
                        // stand as alternatives in the same position, behind DT1_None.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_BRAVO_PT100, EDeviceType.DT2_BRAVO_A }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_BRAVO_D }, ref ret);
                        // This group uses DT2_SMP_Wifi2 and DT2_SMP_4852. These members differ
                        // from the DT2_SMP_Wifi and DT2_SMP_485 passed by other cases, so an edit
                        // meant to reach all of those entries has to touch both spellings.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMP_Wifi2, EDeviceType.DT2_SMP_4852 }, ref ret);
                        break;
                    // DT1_SMP_SMV, DT1_SMP_SMP and DT1_SMP_SMPQ share this body, so each of the
                    // three gets the same eight groups in the same order.
                    case EDeviceType.DT1_SMP_SMV:
                    case EDeviceType.DT1_SMP_SMP:
                    case EDeviceType.DT1_SMP_SMPQ:
                        // The first three groups here hold exactly two values each, and none
                        // starts with DT1_None or an N-numbered member, unlike the groups further
                        // down in this case.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_44, EDeviceType.DT2_M_33 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT5_SMP_U, EDeviceType.DT5_SMP_L }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT5_SMP_400, EDeviceType.DT5_SMP_100 }, ref ret);
                        // This group has 23 values: DT5_SMP_NormalCT and DT5_SMP_F, then twelve S
                        // members from S005 to S600, then nine P members from P005 to P300. Worked
                        // count: 2 + 12 + 9 = 23. The P run stops at P300 while the S run goes on
                        // to S600, so the two runs differ in length.
                        addDT_LineNameOption(new[] { EDeviceType.DT5_SMP_NormalCT, EDeviceType.DT5_SMP_F, EDeviceType.DT5_SMP_S005, EDeviceType.DT5_SMP_S025, EDeviceType.DT5_SMP_S050, EDeviceType.DT5_SMP_S075, EDeviceType.DT5_SMP_S100, EDeviceType.DT5_SMP_S150, EDeviceType.DT5_SMP_S200, EDeviceType.DT5_SMP_S250, EDeviceType.DT5_SMP_S300, EDeviceType.DT5_SMP_S400, EDeviceType.DT5_SMP_S500, EDeviceType.DT5_SMP_S600, EDeviceType.DT5_SMP_P005, EDeviceType.DT5_SMP_P025, EDeviceType.DT5_SMP_P050, EDeviceType.DT5_SMP_P075, EDeviceType.DT5_SMP_P100, EDeviceType.DT5_SMP_P150, EDeviceType.DT5_SMP_P200, EDeviceType.DT5_SMP_P250, EDeviceType.DT5_SMP_P300 }, ref ret);
                        // This group and the next two begin with DT5_SMP_N1, DT5_SMP_N2 and
                        // DT5_SMP_N3. They sit in first place, where many other groups put
                        // DT1_None. The three lengths are 4, 3 and 5.
                        addDT_LineNameOption(new[] { EDeviceType.DT5_SMP_N1, EDeviceType.DT2_SMP_RI, EDeviceType.DT2_SMP_RR, EDeviceType.DT2_SMP_II }, ref ret);
                        // DT2_SMP_A and DT2_SMP_T follow DT5_SMP_N2 in this same order in the
                        // DT2_4410 case as well. A change to this trio may need to be mirrored
                        // there.
                        addDT_LineNameOption(new[] { EDeviceType.DT5_SMP_N2, EDeviceType.DT2_SMP_A, EDeviceType.DT2_SMP_T }, ref ret);
                        // Five values: DT5_SMP_N3 followed by four DT2_SMP_ members, 232, 485, ETH
                        // and Wifi. The DT2_SMC101_ stack reuses DT2_SMP_232 and DT2_SMP_485 but
                        // leads with DT1_None instead.
                        addDT_LineNameOption(new[] { EDeviceType.DT5_SMP_N3, EDeviceType.DT2_SMP_232, EDeviceType.DT2_SMP_485, EDeviceType.DT2_SMP_ETH, EDeviceType.DT2_SMP_Wifi }, ref ret);
                        // The last group mixes DT2 and DT5 members after the leading DT1_None:
                        // DT2_SMP_SMP_PLUS, DT5_SMP_MINUS and DT5_HDO. That makes an array of
                        // four.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMP_SMP_PLUS, EDeviceType.DT5_SMP_MINUS, EDeviceType.DT5_HDO }, ref ret);
                        break;
                    // DT1_SMY and DT1_SMZ below share the same two-group shape. Each gets a group
                    // of its own 33 variants, then a DT1_None-led group of 232, 485 and CAN
                    // members with its own prefix.
                    case EDeviceType.DT1_SMY:
                        // Four variants: 33, 33T, 33R and 33RT. The matching SMZ group repeats
                        // these four and adds four more.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_SMY_33, EDeviceType.DT2_SMY_33T, EDeviceType.DT2_SMY_33R, EDeviceType.DT2_SMY_33RT }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMY_232, EDeviceType.DT2_SMY_485, EDeviceType.DT2_SMY_CAN }, ref ret);
                        break;
                    // DT1_SMZ repeats DT1_SMY's layout with SMZ-prefixed members. Only the first
                    // group is longer.
                    case EDeviceType.DT1_SMZ:
                        // Eight values: the four SMY-style variants (33, 33T, 33R, 33RT) followed
                        // by four E variants (33E, 33ER, 33ERT, 33ERA). Worked count: 4 + 4 = 8.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_SMZ_33, EDeviceType.DT2_SMZ_33T, EDeviceType.DT2_SMZ_33R, EDeviceType.DT2_SMZ_33RT, EDeviceType.DT2_SMZ_33E, EDeviceType.DT2_SMZ_33ER, EDeviceType.DT2_SMZ_33ERT, EDeviceType.DT2_SMZ_33ERA }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMZ_232, EDeviceType.DT2_SMZ_485, EDeviceType.DT2_SMZ_CAN }, ref ret);
                        break;
                    // Fourteen DT2_SMC101_ labels, from _05 to _600, share one body, so each gets
                    // the same two groups. The numeric suffix on the label plays no part in which
                    // groups are passed.
                    case EDeviceType.DT2_SMC101_05:
                    case EDeviceType.DT2_SMC101_15:
                    case EDeviceType.DT2_SMC101_25:
                    case EDeviceType.DT2_SMC101_35:
                    case EDeviceType.DT2_SMC101_50:
                    case EDeviceType.DT2_SMC101_75:
                    case EDeviceType.DT2_SMC101_100:
                    case EDeviceType.DT2_SMC101_150:
                    case EDeviceType.DT2_SMC101_200:
                    case EDeviceType.DT2_SMC101_250:
                    case EDeviceType.DT2_SMC101_300:
                    case EDeviceType.DT2_SMC101_400:
                    case EDeviceType.DT2_SMC101_500:
                    case EDeviceType.DT2_SMC101_600:
                        // Both groups start with DT1_None. The second reuses DT2_SMP_232 and
                        // DT2_SMP_485 from the SMP family rather than SMC101-prefixed members.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMC101_T }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMP_232, EDeviceType.DT2_SMP_485 }, ref ret);
                        break;
                    // DT1_NRC gets a single three-value group: DT1_None, then DT2_NRC86_85 and
                    // DT2_NRC86_07.
                    case EDeviceType.DT1_NRC:
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_NRC86_85, EDeviceType.DT2_NRC86_07 }, ref ret);
                        break;
                    // DT2_M_KATKA12 gets six groups, and none of them contains DT1_None.
                    case EDeviceType.DT2_M_KATKA12:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_S, EDeviceType.DT2_M_DEV_M }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_1P, EDeviceType.DT2_M_3P }, ref ret);
                        // This group and the next two follow one pattern: the suffixes 0, 1, 2, 3,
                        // 4, 6 and 12, combined with C, then L, then V. Each group has seven
                        // values, and none has a 5 step. Keeping the three lists parallel means a
                        // step added to one is not added to the others by itself.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_0C, EDeviceType.DT2_M_1C, EDeviceType.DT2_M_2C, EDeviceType.DT2_M_3C, EDeviceType.DT2_M_4C, EDeviceType.DT2_M_6C, EDeviceType.DT2_M_12C }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_0L, EDeviceType.DT2_M_1L, EDeviceType.DT2_M_2L, EDeviceType.DT2_M_3L, EDeviceType.DT2_M_4L, EDeviceType.DT2_M_6L, EDeviceType.DT2_M_12L }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_0V, EDeviceType.DT2_M_1V, EDeviceType.DT2_M_2V, EDeviceType.DT2_M_3V, EDeviceType.DT2_M_4V, EDeviceType.DT2_M_6V, EDeviceType.DT2_M_12V }, ref ret);
                        // The last group holds only DT2_M_12K. As a one-element array, it offers a
                        // single value in this position for this type.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_12K }, ref ret);
                        break;
                    // DT1_M_NOVAR gets seven groups. Three of them lead with DT5_SMP_N1, N2 and
                    // N3, the same leading members the SMP stack uses. Its final DT6_MOD_ group is
                    // identical, value for value, to the final group of DT2_M_2700 and of the
                    // DT2_M_2403/2103/2203 stack.
                    case EDeviceType.DT1_M_NOVAR:
                        // Five values: DT2_M_2100, 2200, 2400, 2500 and 2600.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_2100, EDeviceType.DT2_M_2200, EDeviceType.DT2_M_2400, EDeviceType.DT2_M_2500, EDeviceType.DT2_M_2600 }, ref ret);
                        // Sixteen values: five plain numbered ones (07, 09, 13, 16, 18), four
                        // T-suffixed ones (07T, 09T, 16T, 18T) and seven mixed forms (7R9T, 9R9T,
                        // R15, R24, T24, T9R15, T18R6). Worked count: 5 + 4 + 7 = 16.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_07, EDeviceType.DT2_M_09, EDeviceType.DT2_M_13, EDeviceType.DT2_M_16, EDeviceType.DT2_M_18, EDeviceType.DT2_M_7R9T, EDeviceType.DT2_M_9R9T, EDeviceType.DT2_M_07T, EDeviceType.DT2_M_09T, EDeviceType.DT2_M_16T, EDeviceType.DT2_M_18T, EDeviceType.DT2_M_R15, EDeviceType.DT2_M_R24, EDeviceType.DT2_M_T24, EDeviceType.DT2_M_T9R15, EDeviceType.DT2_M_T18R6 }, ref ret);
                        // DT2_M_DEV_L and DT2_M_DEV_S appear here after DT5_SMP_N1 and DT2_M_H.
                        // The 133-style cases instead put their DEV_ members after DT2_M_DEV_N1.
                        addDT_LineNameOption(new[] { EDeviceType.DT5_SMP_N1, EDeviceType.DT2_M_H, EDeviceType.DT2_M_DEV_L, EDeviceType.DT2_M_DEV_S }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT5_SMP_N2, EDeviceType.DT2_M_TL_T, EDeviceType.DT2_M_TL_TL }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT5_SMP_N3, EDeviceType.DT2_M_U }, ref ret);
                        // Seven COM values: N, 4, 44, 4T, E, E4 and ET. DT1_SMZ133 passes the same
                        // seven in the same order.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N, EDeviceType.DT2_M_COM_4, EDeviceType.DT2_M_COM_44, EDeviceType.DT2_M_COM_4T, EDeviceType.DT2_M_COM_E, EDeviceType.DT2_M_COM_E4, EDeviceType.DT2_M_COM_ET }, ref ret);
                        // This seven-value DT6_MOD_ group, DT1_None plus six members ending with
                        // WOHNER, recurs unchanged in several cases below. Other cases pass a
                        // six-value variant that drops DT6_MOD_ALIAS1.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_ALIAS1, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // DT2_M_2700 gets six groups. Its first group is a seven-value subset of
                    // NOVAR's sixteen-value list: 09, 18, R24, 9R9T, 09T, 18T and T24.
                    case EDeviceType.DT2_M_2700:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_09, EDeviceType.DT2_M_18, EDeviceType.DT2_M_R24, EDeviceType.DT2_M_9R9T, EDeviceType.DT2_M_09T, EDeviceType.DT2_M_18T, EDeviceType.DT2_M_T24 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_H, EDeviceType.DT2_M_DEV_S }, ref ret);
                        // Three OUT values, N1, T2 and V, with no DT1_None.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1, EDeviceType.DT2_M_OUT_T2, EDeviceType.DT2_M_OUT_V }, ref ret);
                        // Two COM groups are passed one after the other. The first, NON and LB,
                        // has two values and no DT1_None. The second lists N, 4, E and E4.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_NON, EDeviceType.DT2_M_COM_LB }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N, EDeviceType.DT2_M_COM_4, EDeviceType.DT2_M_COM_E, EDeviceType.DT2_M_COM_E4 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_ALIAS1, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // DT2_M_2403, DT2_M_2103 and DT2_M_2203 share this body, and all three receive
                    // the same three groups.
                    case EDeviceType.DT2_M_2403:
                    case EDeviceType.DT2_M_2103:
                    case EDeviceType.DT2_M_2203:
                        // Four values, all also present in NOVAR's large group: 09, 18, 18T and
                        // R24.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_09, EDeviceType.DT2_M_18, EDeviceType.DT2_M_18T, EDeviceType.DT2_M_R24 }, ref ret);
                        // Five COM values: N, 4, E, E4 and ET. This list has ET but not the 44 or
                        // 4T that NOVAR's list carries.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N, EDeviceType.DT2_M_COM_4, EDeviceType.DT2_M_COM_E, EDeviceType.DT2_M_COM_E4, EDeviceType.DT2_M_COM_ET }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_ALIAS1, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // DT2_SMC_11 and DT2_SMC_33 share six groups. Only the first is not led by
                    // DT1_None.
                    case EDeviceType.DT2_SMC_11:
                    case EDeviceType.DT2_SMC_33:
                        // Eight values from _05 to _150. The suffixes match the first eight
                        // DT2_SMC101_ labels above, but these are separate DT2_SMC1133_ members.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_SMC1133_05, EDeviceType.DT2_SMC1133_15, EDeviceType.DT2_SMC1133_25, EDeviceType.DT2_SMC1133_35, EDeviceType.DT2_SMC1133_50, EDeviceType.DT2_SMC1133_75, EDeviceType.DT2_SMC1133_100, EDeviceType.DT2_SMC1133_150 }, ref ret);
                        // Five values: DT1_None followed by 485, 232, ETH and WIFI, in that order.
                        // The SMP family lists 232 before 485.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMC1133_485, EDeviceType.DT2_SMC1133_232, EDeviceType.DT2_SMC1133_ETH, EDeviceType.DT2_SMC1133_WIFI }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMC1133_485, EDeviceType.DT2_SMC1133_232, EDeviceType.DT2_SMC1133_ETH, EDeviceType.DT2_SMC1133_WIFI }, ref ret);
                        // DT5_SMC_RR, RI and II follow DT1_None. DT5_SMC_RI also appears inside
                        // DT2_4410's DT2_M_OUT_ group.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT5_SMC_RR, EDeviceType.DT5_SMC_RI, EDeviceType.DT5_SMC_II }, ref ret);
                        // Four values: DT1_None, then AI, AOAI and AOTI.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT5_SMC_AI, EDeviceType.DT5_SMC_AOAI, EDeviceType.DT5_SMC_AOTI }, ref ret);
                        // A two-value group: DT1_None or DT5_SMC_Di.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT5_SMC_Di }, ref ret);
                        break;
                    // DT2_SMC_133 gets six groups. Its DEV_ groups list U, L, S and then 100, 230,
                    // with no N1 or N2 leader. The 118/112/114 stack instead leads these groups
                    // with DT2_M_DEV_N1 and DT2_M_DEV_N2.
                    case EDeviceType.DT2_SMC_133:
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMC_D }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_U, EDeviceType.DT2_M_DEV_L, EDeviceType.DT2_M_DEV_S }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_100, EDeviceType.DT2_M_DEV_230 }, ref ret);
                        // Two values, DT5_SMC_X5A then DT5_SMC_100MA, with no DT1_None.
                        addDT_LineNameOption(new[] { EDeviceType.DT5_SMC_X5A, EDeviceType.DT5_SMC_100MA }, ref ret);
                        // Five values led by DT2_SMP_N3. The same five appear in the same order in
                        // the lists of DT2_SMC_144 and of the PA stack.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_SMP_N3, EDeviceType.DT2_SMP_ETH2, EDeviceType.DT2_SMP_Wifi, EDeviceType.DT2_SMC_U, EDeviceType.DT2_SMC_Z }, ref ret);
                        // This is the seven-value DT6_MOD_ group that includes DT6_MOD_ALIAS1. The
                        // SMC_144 and PA cases use the six-value variant without it.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_ALIAS1, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // DT2_SMC_144 gets ten groups. The DT2_PA_144/133 stack below receives the
                    // same sequence minus the DT5_SMC_RCM group, and its large DT5_SMC_ group
                    // lacks DT2_M_IN_4V, so that stack gets nine.
                    case EDeviceType.DT2_SMC_144:
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMC_D }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_U, EDeviceType.DT2_M_DEV_L, EDeviceType.DT2_M_DEV_S }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT5_SMC_P, EDeviceType.DT5_SMC_S }, ref ret);
                        // Twenty values: DT5_SMC_NON, 20MA, 100MA, X5A and X1A, then DT2_M_IN_4V,
                        // then fourteen numbered DT5_SMC_ members from 5 to 600. Worked count: 5 +
                        // 1 + 14 = 20. DT2_M_IN_4V is the only DT2 member in this otherwise
                        // DT5_SMC_ list.
                        addDT_LineNameOption(new[] { EDeviceType.DT5_SMC_NON, EDeviceType.DT5_SMC_20MA, EDeviceType.DT5_SMC_100MA, EDeviceType.DT5_SMC_X5A, EDeviceType.DT5_SMC_X1A, EDeviceType.DT2_M_IN_4V, EDeviceType.DT5_SMC_5, EDeviceType.DT5_SMC_15, EDeviceType.DT5_SMC_25, EDeviceType.DT5_SMC_35, EDeviceType.DT5_SMC_50, EDeviceType.DT5_SMC_75, EDeviceType.DT5_SMC_100, EDeviceType.DT5_SMC_150, EDeviceType.DT5_SMC_200, EDeviceType.DT5_SMC_250, EDeviceType.DT5_SMC_300, EDeviceType.DT5_SMC_400, EDeviceType.DT5_SMC_500, EDeviceType.DT5_SMC_600 }, ref ret);
                        // DT5_SMC_RCM as the only alternative to DT1_None. This is the group the
                        // PA stack does not receive.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT5_SMC_RCM }, ref ret);
                        // This group and the next two lead with DT2_SMP_N1, N2 and N3. These are
                        // DT2_ members, whereas the SMP and NOVAR cases lead with the DT5_SMP_N1
                        // to N3 members.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_SMP_N1, EDeviceType.DT2_SMP_R, EDeviceType.DT2_SMP_I }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_SMP_N2, EDeviceType.DT2_SMP_B, EDeviceType.DT2_SMP_D, EDeviceType.DT2_SMP_M, EDeviceType.DT2_SMP_C }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_SMP_N3, EDeviceType.DT2_SMP_ETH2, EDeviceType.DT2_SMP_Wifi, EDeviceType.DT2_SMC_U, EDeviceType.DT2_SMC_Z }, ref ret);
                        // DT6_MOD_DMK is passed on its own beside DT1_None, ahead of the six-value
                        // DT6_MOD_ group.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DMK }, ref ret);
                        // Six values: DT1_None plus DIOS, UMD, HELV, STAN and WOHNER.
                        // DT6_MOD_ALIAS1 is not in this group.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // DT2_PA_144 and DT2_PA_133 share the same nine groups.
                    case EDeviceType.DT2_PA_144:
                    case EDeviceType.DT2_PA_133:
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMC_D }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_U, EDeviceType.DT2_M_DEV_L, EDeviceType.DT2_M_DEV_S }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT5_SMC_P, EDeviceType.DT5_SMC_S }, ref ret);
                        // Nineteen values, the same as SMC_144's twenty without DT2_M_IN_4V.
                        // Worked count: 20 − 1 = 19.
                        addDT_LineNameOption(new[] { EDeviceType.DT5_SMC_NON, EDeviceType.DT5_SMC_20MA, EDeviceType.DT5_SMC_100MA, EDeviceType.DT5_SMC_X5A, EDeviceType.DT5_SMC_X1A, EDeviceType.DT5_SMC_5, EDeviceType.DT5_SMC_15, EDeviceType.DT5_SMC_25, EDeviceType.DT5_SMC_35, EDeviceType.DT5_SMC_50, EDeviceType.DT5_SMC_75, EDeviceType.DT5_SMC_100, EDeviceType.DT5_SMC_150, EDeviceType.DT5_SMC_200, EDeviceType.DT5_SMC_250, EDeviceType.DT5_SMC_300, EDeviceType.DT5_SMC_400, EDeviceType.DT5_SMC_500, EDeviceType.DT5_SMC_600 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_SMP_N1, EDeviceType.DT2_SMP_R, EDeviceType.DT2_SMP_I }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_SMP_N2, EDeviceType.DT2_SMP_B, EDeviceType.DT2_SMP_D, EDeviceType.DT2_SMP_M, EDeviceType.DT2_SMP_C }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_SMP_N3, EDeviceType.DT2_SMP_ETH2, EDeviceType.DT2_SMP_Wifi, EDeviceType.DT2_SMC_U, EDeviceType.DT2_SMC_Z }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DMK }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // Nine labels share ten groups: the SMC, SMD and PA variants of 118, 112 and
                    // 114.
                    case EDeviceType.DT1_SMC118:
                    case EDeviceType.DT1_SMD118:
                    case EDeviceType.DT1_PA118:
                    case EDeviceType.DT1_SMC112:
                    case EDeviceType.DT1_SMD112:
                    case EDeviceType.DT1_PA112:
                    case EDeviceType.DT1_SMC114:
                    case EDeviceType.DT1_SMD114:
                    case EDeviceType.DT1_PA114:
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMC_D }, ref ret);
                        // Here the two DEV_ groups are led by DT2_M_DEV_N1 and DT2_M_DEV_N2, and
                        // the two IN_ groups by DT2_M_IN_N1 and DT2_M_IN_N2. Those members sit
                        // first in their arrays, where other groups put DT1_None.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N1, EDeviceType.DT2_M_DEV_U, EDeviceType.DT2_M_DEV_L, EDeviceType.DT2_M_DEV_S }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N2, EDeviceType.DT2_M_DEV_400, EDeviceType.DT2_M_DEV_230, EDeviceType.DT2_M_DEV_100 }, ref ret);
                        // Seven IN values after DT2_M_IN_N1: X5A, P, S, 100MA, 333mV and 4V. The
                        // 133-style cases below drop 4V and keep the first six.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N1, EDeviceType.DT2_M_IN_X5A, EDeviceType.DT2_M_IN_P, EDeviceType.DT2_M_IN_S, EDeviceType.DT2_M_IN_100MA, EDeviceType.DT2_M_IN_333mV, EDeviceType.DT2_M_IN_4V }, ref ret);
                        // Sixteen values: DT2_M_IN_N2, fourteen numbered members from 5 to 600,
                        // then DT2_M_IN_NON last. Worked count: 1 + 14 + 1 = 16. This exact list
                        // is repeated in most of the cases that follow.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N2, EDeviceType.DT2_M_IN_5, EDeviceType.DT2_M_IN_15, EDeviceType.DT2_M_IN_25, EDeviceType.DT2_M_IN_35, EDeviceType.DT2_M_IN_50, EDeviceType.DT2_M_IN_75, EDeviceType.DT2_M_IN_100, EDeviceType.DT2_M_IN_150, EDeviceType.DT2_M_IN_200, EDeviceType.DT2_M_IN_250, EDeviceType.DT2_M_IN_300, EDeviceType.DT2_M_IN_400, EDeviceType.DT2_M_IN_500, EDeviceType.DT2_M_IN_600, EDeviceType.DT2_M_IN_NON }, ref ret);
                        // DT2_M_IN_RCM as the only alternative to DT1_None.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_M_IN_RCM }, ref ret);
                        // This group and the next two are led by DT2_M_OUT_N1, N2 and N3. The
                        // third of them, N3 with E3, W3, U3 and Z3, is repeated exactly in the
                        // DT1_KLASA1 case.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1, EDeviceType.DT2_M_OUT_R1, EDeviceType.DT2_M_OUT_I1 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N2, EDeviceType.DT2_M_OUT_B2, EDeviceType.DT2_M_OUT_D2, EDeviceType.DT2_M_OUT_M2 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N3, EDeviceType.DT2_M_OUT_E3, EDeviceType.DT2_M_OUT_W3, EDeviceType.DT2_M_OUT_U3, EDeviceType.DT2_M_OUT_Z3 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // DT1_SMCRTU7M gets one two-value group: DT1_None or DT6_MOD_VDIP.
                    case EDeviceType.DT1_SMCRTU7M:
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_VDIP }, ref ret);
                        break;
                    // Six of the seven groups here are one-element arrays, so only the final
                    // DT1_None/DT6_MOD_VDIP group holds more than one value. The first three
                    // singles, DEV_5, DEV_230 and IN_X5A, open DT1_ARTIQ_RTU7M_133 as well.
                    case EDeviceType.DT1_SMCRTU7MH7:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_5 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_230 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_X5A }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_C4 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N1 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_VDIP }, ref ret);
                        break;
                    // DT2_SML_33, DT2_SMM_33 and DT2_SMN_33 share two groups, and neither is led
                    // by DT1_None.
                    case EDeviceType.DT2_SML_33:
                    case EDeviceType.DT2_SMM_33:
                    case EDeviceType.DT2_SMN_33:
                        // Three values: 100, 230 and 400.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_SML_100, EDeviceType.DT2_SML_230, EDeviceType.DT2_SML_400 }, ref ret);
                        // Both the S run (S5 to S600) and the P run (P5 to P600) hold fourteen
                        // members. In the SMP stack's group, by contrast, the P run stops at P300.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_SML_X1, EDeviceType.DT2_SML_X5, EDeviceType.DT2_SML_X1, EDeviceType.DT2_SML_X5, EDeviceType.DT2_SML_S5, EDeviceType.DT2_SML_S15, EDeviceType.DT2_SML_S25, EDeviceType.DT2_SML_S35, EDeviceType.DT2_SML_S50, EDeviceType.DT2_SML_S75, EDeviceType.DT2_SML_S100, EDeviceType.DT2_SML_S150, EDeviceType.DT2_SML_S200, EDeviceType.DT2_SML_S250, EDeviceType.DT2_SML_S300, EDeviceType.DT2_SML_S400, EDeviceType.DT2_SML_S500, EDeviceType.DT2_SML_S600, EDeviceType.DT2_SML_P5, EDeviceType.DT2_SML_P15, EDeviceType.DT2_SML_P25, EDeviceType.DT2_SML_P35, EDeviceType.DT2_SML_P50, EDeviceType.DT2_SML_P75, EDeviceType.DT2_SML_P100, EDeviceType.DT2_SML_P150, EDeviceType.DT2_SML_P200, EDeviceType.DT2_SML_P250, EDeviceType.DT2_SML_P300, EDeviceType.DT2_SML_P400, EDeviceType.DT2_SML_P500, EDeviceType.DT2_SML_P600 }, ref ret);
                        break;
                    // DT1_SML133 gets eight groups. The first four follow the DEV_/IN_ layout
                    // shared by most 133-style cases, with the first IN_ group ending at 333mV.
                    case EDeviceType.DT1_SML133:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N1, EDeviceType.DT2_M_DEV_U, EDeviceType.DT2_M_DEV_L, EDeviceType.DT2_M_DEV_S }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N2, EDeviceType.DT2_M_DEV_400, EDeviceType.DT2_M_DEV_230, EDeviceType.DT2_M_DEV_100 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N1, EDeviceType.DT2_M_IN_X5A, EDeviceType.DT2_M_IN_P, EDeviceType.DT2_M_IN_S, EDeviceType.DT2_M_IN_100MA, EDeviceType.DT2_M_IN_333mV }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N2, EDeviceType.DT2_M_IN_5, EDeviceType.DT2_M_IN_15, EDeviceType.DT2_M_IN_25, EDeviceType.DT2_M_IN_35, EDeviceType.DT2_M_IN_50, EDeviceType.DT2_M_IN_75, EDeviceType.DT2_M_IN_100, EDeviceType.DT2_M_IN_150, EDeviceType.DT2_M_IN_200, EDeviceType.DT2_M_IN_250, EDeviceType.DT2_M_IN_300, EDeviceType.DT2_M_IN_400, EDeviceType.DT2_M_IN_500, EDeviceType.DT2_M_IN_600, EDeviceType.DT2_M_IN_NON }, ref ret);
                        // Five OUT values: N1, RR, RI, II and V. Later types extend this same
                        // list.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1, EDeviceType.DT2_M_OUT_RR, EDeviceType.DT2_M_OUT_RI, EDeviceType.DT2_M_OUT_II, EDeviceType.DT2_M_OUT_V }, ref ret);
                        // A COM group without DT1_None: N, 4, E, M and M4.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N, EDeviceType.DT2_M_COM_4, EDeviceType.DT2_M_COM_E, EDeviceType.DT2_M_COM_M, EDeviceType.DT2_M_COM_M4 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_ALIAS1, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        // A second DT6_MOD_ group follows the common one: BWset1500A, DIGIONS,
                        // SP19 and SP28, behind DT1_None.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_BWset1500A, EDeviceType.DT6_MOD_DIGIONS, EDeviceType.DT6_MOD_SP19, EDeviceType.DT6_MOD_SP28 }, ref ret);
                        break;
                    // DT1_SMY133 gets eleven groups. DT1_SMY133G2 below keeps the same
                    // eleven-group layout but adds DT2_M_DEV_325V3, DT2_M_IN_FLEX and
                    // DT2_M_IN_225mV. Its final group also holds DT1_None plus seven DT6_MOD_
                    // members where this case holds DT1_None and DT6_MOD_SP20 only.
                    case EDeviceType.DT1_SMY133:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N1, EDeviceType.DT2_M_DEV_U, EDeviceType.DT2_M_DEV_L, EDeviceType.DT2_M_DEV_S, EDeviceType.DT2_M_DEV_M }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N2, EDeviceType.DT2_M_DEV_400, EDeviceType.DT2_M_DEV_230, EDeviceType.DT2_M_DEV_100 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N1, EDeviceType.DT2_M_IN_X5A, EDeviceType.DT2_M_IN_P, EDeviceType.DT2_M_IN_S, EDeviceType.DT2_M_IN_100MA, EDeviceType.DT2_M_IN_333mV }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N2, EDeviceType.DT2_M_IN_5, EDeviceType.DT2_M_IN_15, EDeviceType.DT2_M_IN_25, EDeviceType.DT2_M_IN_35, EDeviceType.DT2_M_IN_50, EDeviceType.DT2_M_IN_75, EDeviceType.DT2_M_IN_100, EDeviceType.DT2_M_IN_150, EDeviceType.DT2_M_IN_200, EDeviceType.DT2_M_IN_250, EDeviceType.DT2_M_IN_300, EDeviceType.DT2_M_IN_400, EDeviceType.DT2_M_IN_500, EDeviceType.DT2_M_IN_600, EDeviceType.DT2_M_IN_NON }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1, EDeviceType.DT2_M_OUT_RR, EDeviceType.DT2_M_OUT_RI, EDeviceType.DT2_M_OUT_II, EDeviceType.DT2_M_OUT_V }, ref ret);
                        // Three values with no DT1_None: COM_NON, COM_N1 and COM_LB. The same
                        // group appears in DT1_SMP133, DT1_SMY134 and DT1_SMY133G2.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_NON, EDeviceType.DT2_M_COM_N1, EDeviceType.DT2_M_COM_LB }, ref ret);
                        // Nine COM values: N, 4, 44, E, E4, EM, NM, M and M4.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N, EDeviceType.DT2_M_COM_4, EDeviceType.DT2_M_COM_44, EDeviceType.DT2_M_COM_E, EDeviceType.DT2_M_COM_E4, EDeviceType.DT2_M_COM_EM, EDeviceType.DT2_M_COM_NM, EDeviceType.DT2_M_COM_M, EDeviceType.DT2_M_COM_M4 }, ref ret);
                        // DT6_MOD_G2 is a separate two-value group, passed before the shared
                        // DT6_MOD_ list.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_G2 }, ref ret);
                        // Eight values: DT1_None plus seven members, including DT6_MOD_DRIBO_PAD,
                        // which the shorter DT6_MOD_ variants lack.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_ALIAS1, EDeviceType.DT6_MOD_DRIBO_PAD, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_CA }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_SP20 }, ref ret);
                        break;
                    // DT1_SMZ133 gets nine groups. Its OUT values are split into three separate
                    // two-value groups: N1/R1, N2/I2 and N3/A3.
                    case EDeviceType.DT1_SMZ133:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N1, EDeviceType.DT2_M_DEV_U, EDeviceType.DT2_M_DEV_L, EDeviceType.DT2_M_DEV_S, EDeviceType.DT2_M_DEV_H }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N2, EDeviceType.DT2_M_DEV_400, EDeviceType.DT2_M_DEV_230, EDeviceType.DT2_M_DEV_100 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N1, EDeviceType.DT2_M_IN_X5A, EDeviceType.DT2_M_IN_P, EDeviceType.DT2_M_IN_S, EDeviceType.DT2_M_IN_100MA, EDeviceType.DT2_M_IN_333mV }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N2, EDeviceType.DT2_M_IN_5, EDeviceType.DT2_M_IN_15, EDeviceType.DT2_M_IN_25, EDeviceType.DT2_M_IN_35, EDeviceType.DT2_M_IN_50, EDeviceType.DT2_M_IN_75, EDeviceType.DT2_M_IN_100, EDeviceType.DT2_M_IN_150, EDeviceType.DT2_M_IN_200, EDeviceType.DT2_M_IN_250, EDeviceType.DT2_M_IN_300, EDeviceType.DT2_M_IN_400, EDeviceType.DT2_M_IN_500, EDeviceType.DT2_M_IN_600, EDeviceType.DT2_M_IN_NON }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1, EDeviceType.DT2_M_OUT_R1 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N2, EDeviceType.DT2_M_OUT_I2 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N3, EDeviceType.DT2_M_OUT_A3 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N, EDeviceType.DT2_M_COM_4, EDeviceType.DT2_M_COM_44, EDeviceType.DT2_M_COM_4T, EDeviceType.DT2_M_COM_E, EDeviceType.DT2_M_COM_E4, EDeviceType.DT2_M_COM_ET }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // DT1_SMP133 gets nine groups. Compared with DT1_SML133, its first IN_ group
                    // adds DT2_M_IN_FLEX and its OUT group adds W and RV.
                    case EDeviceType.DT1_SMP133:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N1, EDeviceType.DT2_M_DEV_U, EDeviceType.DT2_M_DEV_L, EDeviceType.DT2_M_DEV_S }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N2, EDeviceType.DT2_M_DEV_400, EDeviceType.DT2_M_DEV_230, EDeviceType.DT2_M_DEV_100 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N1, EDeviceType.DT2_M_IN_X5A, EDeviceType.DT2_M_IN_FLEX, EDeviceType.DT2_M_IN_P, EDeviceType.DT2_M_IN_S, EDeviceType.DT2_M_IN_100MA, EDeviceType.DT2_M_IN_333mV }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N2, EDeviceType.DT2_M_IN_5, EDeviceType.DT2_M_IN_15, EDeviceType.DT2_M_IN_25, EDeviceType.DT2_M_IN_35, EDeviceType.DT2_M_IN_50, EDeviceType.DT2_M_IN_75, EDeviceType.DT2_M_IN_100, EDeviceType.DT2_M_IN_150, EDeviceType.DT2_M_IN_200, EDeviceType.DT2_M_IN_250, EDeviceType.DT2_M_IN_300, EDeviceType.DT2_M_IN_400, EDeviceType.DT2_M_IN_500, EDeviceType.DT2_M_IN_600, EDeviceType.DT2_M_IN_NON }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1, EDeviceType.DT2_M_OUT_RR, EDeviceType.DT2_M_OUT_RI, EDeviceType.DT2_M_OUT_II, EDeviceType.DT2_M_OUT_V, EDeviceType.DT2_M_OUT_W, EDeviceType.DT2_M_OUT_RV }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_NON, EDeviceType.DT2_M_COM_N1, EDeviceType.DT2_M_COM_LB }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N, EDeviceType.DT2_M_COM_4, EDeviceType.DT2_M_COM_44, EDeviceType.DT2_M_COM_E, EDeviceType.DT2_M_COM_E4, EDeviceType.DT2_M_COM_M, EDeviceType.DT2_M_COM_M4 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        // DT1_None followed by six DT6_MOD_ members: WWN, NGN, EON, H2M, HHH and
                        // DIGIONS. The DT1_SMK case ends with the identical group.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_WWN, EDeviceType.DT6_MOD_NGN, EDeviceType.DT6_MOD_EON, EDeviceType.DT6_MOD_H2M, EDeviceType.DT6_MOD_HHH, EDeviceType.DT6_MOD_DIGIONS }, ref ret);
                        break;
                    // DT1_SMY134 gets nine groups. Its first group adds DT2_M_DEV_SM to SMY133's
                    // five values. Its OUT group is AA, AT and DT after N1, not RR, RI, II and V.
                    case EDeviceType.DT1_SMY134:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N1, EDeviceType.DT2_M_DEV_U, EDeviceType.DT2_M_DEV_L, EDeviceType.DT2_M_DEV_S, EDeviceType.DT2_M_DEV_M, EDeviceType.DT2_M_DEV_SM }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N2, EDeviceType.DT2_M_DEV_400, EDeviceType.DT2_M_DEV_230, EDeviceType.DT2_M_DEV_100 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N1, EDeviceType.DT2_M_IN_X5A, EDeviceType.DT2_M_IN_FLEX, EDeviceType.DT2_M_IN_P, EDeviceType.DT2_M_IN_S, EDeviceType.DT2_M_IN_100MA, EDeviceType.DT2_M_IN_333mV }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N2, EDeviceType.DT2_M_IN_5, EDeviceType.DT2_M_IN_15, EDeviceType.DT2_M_IN_25, EDeviceType.DT2_M_IN_35, EDeviceType.DT2_M_IN_50, EDeviceType.DT2_M_IN_75, EDeviceType.DT2_M_IN_100, EDeviceType.DT2_M_IN_150, EDeviceType.DT2_M_IN_200, EDeviceType.DT2_M_IN_250, EDeviceType.DT2_M_IN_300, EDeviceType.DT2_M_IN_400, EDeviceType.DT2_M_IN_500, EDeviceType.DT2_M_IN_600, EDeviceType.DT2_M_IN_NON }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1, EDeviceType.DT2_M_OUT_AA, EDeviceType.DT2_M_OUT_AT, EDeviceType.DT2_M_OUT_DT }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_NON, EDeviceType.DT2_M_COM_N1, EDeviceType.DT2_M_COM_LB }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N, EDeviceType.DT2_M_COM_4, EDeviceType.DT2_M_COM_44, EDeviceType.DT2_M_COM_E, EDeviceType.DT2_M_COM_E4, EDeviceType.DT2_M_COM_M, EDeviceType.DT2_M_COM_M4 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_DRIBO_PAD, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        // Eight values: the same list DT1_SMP133 ends with, plus DT6_MOD_SP20 at
                        // the end.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_WWN, EDeviceType.DT6_MOD_NGN, EDeviceType.DT6_MOD_EON, EDeviceType.DT6_MOD_H2M, EDeviceType.DT6_MOD_HHH, EDeviceType.DT6_MOD_DIGIONS, EDeviceType.DT6_MOD_SP20 }, ref ret);
                        break;
                    // DT1_SMY133G2 gets eleven groups, in the layout of DT1_SMY133 described
                    // above.
                    case EDeviceType.DT1_SMY133G2:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N1, EDeviceType.DT2_M_DEV_U, EDeviceType.DT2_M_DEV_L, EDeviceType.DT2_M_DEV_S, EDeviceType.DT2_M_DEV_M }, ref ret);
                        // Five values; DT2_M_DEV_325V3 is the one the non-G2 case does not have.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N2, EDeviceType.DT2_M_DEV_400, EDeviceType.DT2_M_DEV_230, EDeviceType.DT2_M_DEV_100, EDeviceType.DT2_M_DEV_325V3 }, ref ret);
                        // Eight IN values, which add FLEX and 225mV to SMY133's six.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N1, EDeviceType.DT2_M_IN_X5A, EDeviceType.DT2_M_IN_FLEX, EDeviceType.DT2_M_IN_P, EDeviceType.DT2_M_IN_S, EDeviceType.DT2_M_IN_100MA, EDeviceType.DT2_M_IN_333mV, EDeviceType.DT2_M_IN_225mV }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N2, EDeviceType.DT2_M_IN_5, EDeviceType.DT2_M_IN_15, EDeviceType.DT2_M_IN_25, EDeviceType.DT2_M_IN_35, EDeviceType.DT2_M_IN_50, EDeviceType.DT2_M_IN_75, EDeviceType.DT2_M_IN_100, EDeviceType.DT2_M_IN_150, EDeviceType.DT2_M_IN_200, EDeviceType.DT2_M_IN_250, EDeviceType.DT2_M_IN_300, EDeviceType.DT2_M_IN_400, EDeviceType.DT2_M_IN_500, EDeviceType.DT2_M_IN_600, EDeviceType.DT2_M_IN_NON }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1, EDeviceType.DT2_M_OUT_RR, EDeviceType.DT2_M_OUT_RI, EDeviceType.DT2_M_OUT_II, EDeviceType.DT2_M_OUT_V }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_NON, EDeviceType.DT2_M_COM_N1, EDeviceType.DT2_M_COM_LB }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N, EDeviceType.DT2_M_COM_4, EDeviceType.DT2_M_COM_44, EDeviceType.DT2_M_COM_E, EDeviceType.DT2_M_COM_E4, EDeviceType.DT2_M_COM_EM, EDeviceType.DT2_M_COM_NM, EDeviceType.DT2_M_COM_M, EDeviceType.DT2_M_COM_M4 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_G2 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_ALIAS1, EDeviceType.DT6_MOD_DRIBO_PAD, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_CA }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_WWN, EDeviceType.DT6_MOD_NGN, EDeviceType.DT6_MOD_EON, EDeviceType.DT6_MOD_H2M, EDeviceType.DT6_MOD_HHH, EDeviceType.DT6_MOD_DIGIONS, EDeviceType.DT6_MOD_SP20 }, ref ret);
                        break;
                    // DT1_SMY133CA has five single-value groups: DEV_M, DEV_230, IN_333mV, OUT_N1
                    // and COM_E. Only the final DT6_MOD_ group holds more than one value.
                    case EDeviceType.DT1_SMY133CA:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_M }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_230 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_333mV }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_E }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_DRIBO_PAD, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // DT1_SMY133CAPRO follows the same pattern with six single-value groups,
                    // including a separate COM_LB group, before the same five-value DT6_MOD_ group
                    // as SMY133CA.
                    case EDeviceType.DT1_SMY133CAPRO:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_SM }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_400 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_333mV }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_AA }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_LB }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_E }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_DRIBO_PAD, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // Fifteen labels share this body, from DT1_SML133G3 to DT1_SMV133G4, and each
                    // gets the same nine groups. The first three groups have no DT1_None and no
                    // N-led member, unlike the older 133 layouts, which lead with DT2_M_DEV_N1,
                    // DT2_M_DEV_N2 and DT2_M_IN_N1.
                    case EDeviceType.DT1_SML133G3:
                    case EDeviceType.DT1_SML134G3:
                    case EDeviceType.DT1_SMY133G3:
                    case EDeviceType.DT1_SMY134G3:
                    case EDeviceType.DT1_SMP133G3:
                    case EDeviceType.DT1_SMP134G3:
                    case EDeviceType.DT1_SMP144G3:
                    case EDeviceType.DT1_SMV133G3:
                    case EDeviceType.DT1_SMV134G3:
                    case EDeviceType.DT1_SMV144G3:
                    case EDeviceType.DT1_SMZ133G3:
                    case EDeviceType.DT1_SMZ134G3:
                    case EDeviceType.DT1_SMY133G3CA:
                    case EDeviceType.DT1_SMY133G3CAPRO:
                    case EDeviceType.DT1_SMV133G4:
                        // Ten DEV values: M, U, H, S, SM and L, then the C-suffixed UC, HC, SC and
                        // LC. Worked count: 6 + 4 = 10.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_M, EDeviceType.DT2_M_DEV_U, EDeviceType.DT2_M_DEV_H, EDeviceType.DT2_M_DEV_S, EDeviceType.DT2_M_DEV_SM, EDeviceType.DT2_M_DEV_L, EDeviceType.DT2_M_DEV_UC, EDeviceType.DT2_M_DEV_HC, EDeviceType.DT2_M_DEV_SC, EDeviceType.DT2_M_DEV_LC }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_230, EDeviceType.DT2_M_DEV_100, EDeviceType.DT2_M_DEV_400, EDeviceType.DT2_M_DEV_325V3 }, ref ret);
                        // Six IN values starting with X5A. There is no DT2_M_IN_N1 and no 100MA
                        // here, while the next numeric group still starts with DT2_M_IN_N2.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_X5A, EDeviceType.DT2_M_IN_FLEX, EDeviceType.DT2_M_IN_P, EDeviceType.DT2_M_IN_S, EDeviceType.DT2_M_IN_333mV, EDeviceType.DT2_M_IN_225mV }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N2, EDeviceType.DT2_M_IN_5, EDeviceType.DT2_M_IN_15, EDeviceType.DT2_M_IN_25, EDeviceType.DT2_M_IN_35, EDeviceType.DT2_M_IN_50, EDeviceType.DT2_M_IN_75, EDeviceType.DT2_M_IN_100, EDeviceType.DT2_M_IN_150, EDeviceType.DT2_M_IN_200, EDeviceType.DT2_M_IN_250, EDeviceType.DT2_M_IN_300, EDeviceType.DT2_M_IN_400, EDeviceType.DT2_M_IN_500, EDeviceType.DT2_M_IN_600, EDeviceType.DT2_M_IN_NON }, ref ret);
                        // Twenty OUT values. DT1_SMC134G4 and DT1_SMCRTU7MG4 pass the same list
                        // without DT2_M_OUT_RXI, so nineteen values there. Worked count: 20 − 1 =
                        // 19.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1, EDeviceType.DT2_M_OUT_RI, EDeviceType.DT2_M_OUT_RR, EDeviceType.DT2_M_OUT_II, EDeviceType.DT2_M_OUT_V, EDeviceType.DT2_M_OUT_AA, EDeviceType.DT2_M_OUT_AT, EDeviceType.DT2_M_OUT_T, EDeviceType.DT2_M_OUT_W, EDeviceType.DT2_M_OUT_RV, EDeviceType.DT2_M_OUT_RXI, EDeviceType.DT2_M_OUT_DT, EDeviceType.DT2_M_OUT_VT, EDeviceType.DT2_M_OUT_OI, EDeviceType.DT2_M_OUT_OIT, EDeviceType.DT2_M_OUT_AAOIT, EDeviceType.DT2_M_OUT_AAV, EDeviceType.DT2_M_OUT_AAOI, EDeviceType.DT2_M_OUT_AAVT, EDeviceType.DT2_M_OUT_FF }, ref ret);
                        // Eighteen COM values. DT2_M_COM__LB, with a double underscore, is a
                        // different identifier from the DT2_M_COM_LB used in other cases. The G4
                        // cases drop EX and add A, A4, LBA and LBA4. Worked count: 18 − 1 + 4 =
                        // 21.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N, EDeviceType.DT2_M_COM_M, EDeviceType.DT2_M_COM_4, EDeviceType.DT2_M_COM_E, EDeviceType.DT2_M_COM_EE, EDeviceType.DT2_M_COM_E4, EDeviceType.DT2_M_COM_EM, EDeviceType.DT2_M_COM_M4, EDeviceType.DT2_M_COM__LB, EDeviceType.DT2_M_COM_LBE, EDeviceType.DT2_M_COM_LB4, EDeviceType.DT2_M_COM_EE4, EDeviceType.DT2_M_COM_EEM, EDeviceType.DT2_M_COM_LBE4, EDeviceType.DT2_M_COM_LBEE, EDeviceType.DT2_M_COM_LBEE4, EDeviceType.DT2_M_COM_LBEEM, EDeviceType.DT2_M_COM_EX }, ref ret);
                        // Two values, COM_N1 and COM_SD. The G4 cases add COM_W2 as a third.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N1, EDeviceType.DT2_M_COM_SD }, ref ret);
                        // Four values: DT1_None, UMD, WOHNER and DIOS. The order differs from the
                        // longer DT6_MOD_ lists, which put DIOS first.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_WOHNER, EDeviceType.DT6_MOD_DIOS }, ref ret);
                        // Thirteen values: DT1_None; HHH, NGN, WWN, DIGIONS and DIGIONS2; then
                        // SP20, SP21, SP22, SP25, SP26, SP27 and SP28. Worked count: 1 + 5 + 7 =
                        // 13.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_HHH, EDeviceType.DT6_MOD_NGN, EDeviceType.DT6_MOD_WWN, EDeviceType.DT6_MOD_DIGIONS, EDeviceType.DT6_MOD_DIGIONS2, EDeviceType.DT6_MOD_SP20, EDeviceType.DT6_MOD_SP21, EDeviceType.DT6_MOD_SP22, EDeviceType.DT6_MOD_SP25, EDeviceType.DT6_MOD_SP26, EDeviceType.DT6_MOD_SP27, EDeviceType.DT6_MOD_SP28 }, ref ret);
                        break;
                    // DT1_SMM133 gets four single-value groups, then an eight-value COM group,
                    // then a four-value DT6_MOD_ group that includes DT6_MOD_TECO.
                    case EDeviceType.DT1_SMM133:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_M }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_230 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_333mV }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1 }, ref ret);
                        // Eight COM values. COM_C, COM_U4, COM_W, COM_W4 and COM_X4 appear nowhere
                        // else in this method, and COM_U appears elsewhere only in DT1_SMKEFEN133.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N, EDeviceType.DT2_M_COM_4, EDeviceType.DT2_M_COM_C, EDeviceType.DT2_M_COM_U, EDeviceType.DT2_M_COM_U4, EDeviceType.DT2_M_COM_W, EDeviceType.DT2_M_COM_W4, EDeviceType.DT2_M_COM_X4 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_TECO, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // DT1_SMKEFEN133 gets seven groups. Its IN group lists 333mV before X5A, the
                    // reverse of the order most cases use. Its final group pairs DIGIONS with
                    // DIGIONS2 behind DT1_None.
                    case EDeviceType.DT1_SMKEFEN133:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_S }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_230 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_333mV, EDeviceType.DT2_M_IN_X5A }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N, EDeviceType.DT2_M_COM_U }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIGIONS, EDeviceType.DT6_MOD_DIGIONS2 }, ref ret);
                        break;
                    // DT1_SMK gets nine groups. Its first group is made of DT1_SMK members, from
                    // DT1_SMK110 to DT1_SMK133. It is the only group in this method whose values
                    // all carry the DT1_ prefix without being DT1_None.
                    case EDeviceType.DT1_SMK:
                        addDT_LineNameOption(new[] { EDeviceType.DT1_SMK110, EDeviceType.DT1_SMK130, EDeviceType.DT1_SMK101, EDeviceType.DT1_SMK103, EDeviceType.DT1_SMK111, EDeviceType.DT1_SMK133 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N1, EDeviceType.DT2_M_DEV_U, EDeviceType.DT2_M_DEV_L, EDeviceType.DT2_M_DEV_S, EDeviceType.DT2_M_DEV_H, EDeviceType.DT2_M_DEV_M }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N2, EDeviceType.DT2_M_DEV_400, EDeviceType.DT2_M_DEV_230, EDeviceType.DT2_M_DEV_100 }, ref ret);
                        // Ten IN values: the seven of the SMC118 stack plus H1A, H5A and H20A.
                        // Worked count: 7 + 3 = 10.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N1, EDeviceType.DT2_M_IN_X5A, EDeviceType.DT2_M_IN_P, EDeviceType.DT2_M_IN_S, EDeviceType.DT2_M_IN_100MA, EDeviceType.DT2_M_IN_333mV, EDeviceType.DT2_M_IN_4V, EDeviceType.DT2_M_IN_H1A, EDeviceType.DT2_M_IN_H5A, EDeviceType.DT2_M_IN_H20A }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N2, EDeviceType.DT2_M_IN_5, EDeviceType.DT2_M_IN_15, EDeviceType.DT2_M_IN_25, EDeviceType.DT2_M_IN_35, EDeviceType.DT2_M_IN_50, EDeviceType.DT2_M_IN_75, EDeviceType.DT2_M_IN_100, EDeviceType.DT2_M_IN_150, EDeviceType.DT2_M_IN_200, EDeviceType.DT2_M_IN_250, EDeviceType.DT2_M_IN_300, EDeviceType.DT2_M_IN_400, EDeviceType.DT2_M_IN_500, EDeviceType.DT2_M_IN_600, EDeviceType.DT2_M_IN_NON }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1, EDeviceType.DT2_M_OUT_R1, EDeviceType.DT2_M_OUT_I1 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N, EDeviceType.DT2_M_COM_4 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_WWN, EDeviceType.DT6_MOD_NGN, EDeviceType.DT6_MOD_EON, EDeviceType.DT6_MOD_H2M, EDeviceType.DT6_MOD_HHH, EDeviceType.DT6_MOD_DIGIONS }, ref ret);
                        break;
                    // DT1_KLASA1 gets five groups. It has no DT2_M_DEV_N2 group, and its OUT group
                    // is led by DT2_M_OUT_N3.
                    case EDeviceType.DT1_KLASA1:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N1, EDeviceType.DT2_M_DEV_U, EDeviceType.DT2_M_DEV_L, EDeviceType.DT2_M_DEV_S }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N1, EDeviceType.DT2_M_IN_X5A, EDeviceType.DT2_M_IN_P, EDeviceType.DT2_M_IN_S, EDeviceType.DT2_M_IN_100MA, EDeviceType.DT2_M_IN_333mV, EDeviceType.DT2_M_IN_4V }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N2, EDeviceType.DT2_M_IN_5, EDeviceType.DT2_M_IN_15, EDeviceType.DT2_M_IN_25, EDeviceType.DT2_M_IN_35, EDeviceType.DT2_M_IN_50, EDeviceType.DT2_M_IN_75, EDeviceType.DT2_M_IN_100, EDeviceType.DT2_M_IN_150, EDeviceType.DT2_M_IN_200, EDeviceType.DT2_M_IN_250, EDeviceType.DT2_M_IN_300, EDeviceType.DT2_M_IN_400, EDeviceType.DT2_M_IN_500, EDeviceType.DT2_M_IN_600, EDeviceType.DT2_M_IN_NON }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N3, EDeviceType.DT2_M_OUT_E3, EDeviceType.DT2_M_OUT_W3, EDeviceType.DT2_M_OUT_U3, EDeviceType.DT2_M_OUT_Z3 }, ref ret);
                        // Seven values, with DT6_MOD_ALIAS1 placed after WOHNER rather than before
                        // it as in the NOVAR-style list.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER, EDeviceType.DT6_MOD_ALIAS1 }, ref ret);
                        break;
                    // DT1_SMC233, DT1_SMC233G4 and DT1_ARTIQ233 share eight groups. The last two
                    // are the DT6_MOD_ groups that DT1_ARTIQ244 repeats in the same order.
                    case EDeviceType.DT1_SMC233:
                    case EDeviceType.DT1_SMC233G4:
                    case EDeviceType.DT1_ARTIQ233:
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMC_D }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_S }, ref ret);
                        // DT2_M_DEV_NN1, with a double N, leads this group. It is a different
                        // member from the DT2_M_DEV_N1 used in other cases.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_NN1, EDeviceType.DT2_M_DEV_325V3, EDeviceType.DT2_M_DEV_10 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_X5A, EDeviceType.DT2_M_IN_4V, EDeviceType.DT2_M_IN_X10V }, ref ret);
                        // A DT5_MOD_ group without DT1_None: NP, N and BX. DT1_ARTIQ_RTU7M_133
                        // uses a four-value variant with SYNC and GPS in place of BX.
                        addDT_LineNameOption(new[] { EDeviceType.DT5_MOD_NP, EDeviceType.DT5_MOD_N, EDeviceType.DT5_MOD_BX }, ref ret);
                        // E3 comes before N3 here, the reverse of the N3-first order most OUT_N3
                        // groups use.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_E3, EDeviceType.DT2_M_OUT_N3 }, ref ret);
                        // Nine values: DT1_None plus EON, SH, 4Q, IEC104, VDIP, SP24, SP25 and
                        // SP26. The KLASA2 stack's version adds SP27 and SP28, for eleven.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_EON, EDeviceType.DT6_MOD_SH, EDeviceType.DT6_MOD_4Q, EDeviceType.DT6_MOD_IEC104, EDeviceType.DT6_MOD_VDIP, EDeviceType.DT6_MOD_SP24, EDeviceType.DT6_MOD_SP25, EDeviceType.DT6_MOD_SP26 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_DK_ELVIS, EDeviceType.DT6_MOD_WOHNER, EDeviceType.DT6_MOD_ALIAS1 }, ref ret);
                        break;
                    // DT1_ARTIQ244 gets four single-value groups (DEV_U, DEV_100, IN_X1A, OUT_E3),
                    // followed by the same two DT6_MOD_ groups as the SMC233 stack.
                    case EDeviceType.DT1_ARTIQ244:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_U }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_100 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_X1A }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_E3 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_EON, EDeviceType.DT6_MOD_SH, EDeviceType.DT6_MOD_4Q, EDeviceType.DT6_MOD_IEC104, EDeviceType.DT6_MOD_VDIP, EDeviceType.DT6_MOD_SP24, EDeviceType.DT6_MOD_SP25, EDeviceType.DT6_MOD_SP26 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_DK_ELVIS, EDeviceType.DT6_MOD_WOHNER, EDeviceType.DT6_MOD_ALIAS1 }, ref ret);
                        break;
                    // DT1_SIMONXL gets one group: the six-value DT6_MOD_ list led by DT1_None.
                    case EDeviceType.DT1_SIMONXL:
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // Four SIMONL labels share four groups. The first offers DT2_M_IN_SIX or
                    // DT2_M_IN_ISI.
                    case EDeviceType.DT1_SIMONL44C:
                    case EDeviceType.DT1_SIMONL34C:
                    case EDeviceType.DT1_SIMONL34:
                    case EDeviceType.DT1_SIMONL44:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_SIX, EDeviceType.DT2_M_IN_ISI }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_H, EDeviceType.DT2_M_DEV_M, EDeviceType.DT2_M_DEV_S }, ref ret);
                        // Three COM values: E, LBE and LBG. The SIMONXL stack below keeps only LBE
                        // and LBG.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_E, EDeviceType.DT2_M_COM_LBE, EDeviceType.DT2_M_COM_LBG }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // Four SIMONXL labels share four groups. They differ from the SIMONL stack
                    // only in the first and third groups.
                    case EDeviceType.DT1_SIMONXL44C:
                    case EDeviceType.DT1_SIMONXL34C:
                    case EDeviceType.DT1_SIMONXL34:
                    case EDeviceType.DT1_SIMONXL44:
                        // Seven IN values: 012, 024, 036, 048 and 060, then M12 and M24. The first
                        // group of DT1_SIMON_SG is the first four of these.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_012, EDeviceType.DT2_M_IN_024, EDeviceType.DT2_M_IN_036, EDeviceType.DT2_M_IN_048, EDeviceType.DT2_M_IN_060, EDeviceType.DT2_M_IN_M12, EDeviceType.DT2_M_IN_M24 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_H, EDeviceType.DT2_M_DEV_M, EDeviceType.DT2_M_DEV_S }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_LBE, EDeviceType.DT2_M_COM_LBG }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // DT1_BCPM233 gets four single-value groups, then the six-value DT6_MOD_ list.
                    case EDeviceType.DT1_BCPM233:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_S }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_X5A }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT5_MOD_N }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_E3 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // DT1_SIMON_SG gets five groups, and none contains DT1_None. Its last two
                    // groups pair N1 with O, and E3 with G3.
                    case EDeviceType.DT1_SIMON_SG:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_012, EDeviceType.DT2_M_IN_024, EDeviceType.DT2_M_IN_036, EDeviceType.DT2_M_IN_048 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_S }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_X5A }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1, EDeviceType.DT2_M_OUT_O }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_E3, EDeviceType.DT2_M_OUT_G3 }, ref ret);
                        break;
                    // DT1_ARTIQ_RTU7M_133 gets seven groups. The first three are single values
                    // that match the first three of DT1_SMCRTU7MH7.
                    case EDeviceType.DT1_ARTIQ_RTU7M_133:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_5 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_230 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_X5A }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT5_MOD_NP, EDeviceType.DT5_MOD_N, EDeviceType.DT5_MOD_SYNC, EDeviceType.DT5_MOD_GPS }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N1, EDeviceType.DT2_M_COM_LB }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N3, EDeviceType.DT2_M_OUT_E3 }, ref ret);
                        // Ten values: DT1_None plus EON, SH, 4Q, IEC104, VDIP, and SP25 through
                        // SP28. It has no SP24, which the SMC233 and KLASA2 lists do include.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_EON, EDeviceType.DT6_MOD_SH, EDeviceType.DT6_MOD_4Q, EDeviceType.DT6_MOD_IEC104, EDeviceType.DT6_MOD_VDIP, EDeviceType.DT6_MOD_SP25, EDeviceType.DT6_MOD_SP26, EDeviceType.DT6_MOD_SP27, EDeviceType.DT6_MOD_SP28 }, ref ret);
                        break;
                    // Four labels share six groups: DT1_KLASA2, DT1_SMC235, DT1_BC235 and
                    // DT1_BCREDIS.
                    case EDeviceType.DT1_KLASA2:
                    case EDeviceType.DT1_SMC235:
                    case EDeviceType.DT1_BC235:
                    case EDeviceType.DT1_BCREDIS:
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMC_D }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N1, EDeviceType.DT2_M_DEV_U, EDeviceType.DT2_M_DEV_H }, ref ret);
                        // Eight IN values ending in DT2_M_IN_5RCM. DT1_SMZ244 passes the same
                        // eight.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N1, EDeviceType.DT2_M_IN_X5A, EDeviceType.DT2_M_IN_P, EDeviceType.DT2_M_IN_S, EDeviceType.DT2_M_IN_100MA, EDeviceType.DT2_M_IN_333mV, EDeviceType.DT2_M_IN_4V, EDeviceType.DT2_M_IN_5RCM }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N3, EDeviceType.DT2_M_OUT_E3 }, ref ret);
                        // Eleven values: DT1_None plus EON, SH, 4Q, IEC104, VDIP and SP24 to SP28.
                        // Worked count: 1 + 5 + 5 = 11.
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_EON, EDeviceType.DT6_MOD_SH, EDeviceType.DT6_MOD_4Q, EDeviceType.DT6_MOD_IEC104, EDeviceType.DT6_MOD_VDIP, EDeviceType.DT6_MOD_SP24, EDeviceType.DT6_MOD_SP25, EDeviceType.DT6_MOD_SP26, EDeviceType.DT6_MOD_SP27, EDeviceType.DT6_MOD_SP28 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER, EDeviceType.DT6_MOD_ALIAS1 }, ref ret);
                        break;
                    // DT1_SMZ244 gets six groups. Its OUT group pairs N1 with F, and its COM group
                    // pairs N with E4.
                    case EDeviceType.DT1_SMZ244:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N1, EDeviceType.DT2_M_DEV_U, EDeviceType.DT2_M_DEV_H }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N2, EDeviceType.DT2_M_DEV_400, EDeviceType.DT2_M_DEV_230, EDeviceType.DT2_M_DEV_100 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_N1, EDeviceType.DT2_M_IN_X5A, EDeviceType.DT2_M_IN_P, EDeviceType.DT2_M_IN_S, EDeviceType.DT2_M_IN_100MA, EDeviceType.DT2_M_IN_333mV, EDeviceType.DT2_M_IN_4V, EDeviceType.DT2_M_IN_5RCM }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1, EDeviceType.DT2_M_OUT_F }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N, EDeviceType.DT2_M_COM_E4 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // DT1_SIMON_S gets three groups. The first is the single value DT2_SIMON_S_1.
                    case EDeviceType.DT1_SIMON_S:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_SIMON_S_1 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_SMP_N1, EDeviceType.DT2_SMP_Wifi }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // DT1_BCPM134 gets seven groups, four of them single-value.
                    case EDeviceType.DT1_BCPM134:
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMC_D }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_S }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_X5A, EDeviceType.DT2_M_IN_333mV }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1 }, ref ret);
                        // Two COM values, EE and A. A separate single-value COM_N1 group follows.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_EE, EDeviceType.DT2_M_COM_A }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N1 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // DT1_SMC134G4 and DT1_ARTIQ134G4 share eight groups. Their final DT6_MOD_
                    // group holds only DT1_None and DT6_MOD_UMD.
                    case EDeviceType.DT1_SMC134G4:
                    case EDeviceType.DT1_ARTIQ134G4:
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMC_D }, ref ret);
                        // Nine DEV values: U, S and L, then the C-suffixed SC, LC and UC, then the
                        // P-suffixed UP, SP and LP. Worked count: 3 + 3 + 3 = 9.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_U, EDeviceType.DT2_M_DEV_S, EDeviceType.DT2_M_DEV_L, EDeviceType.DT2_M_DEV_SC, EDeviceType.DT2_M_DEV_LC, EDeviceType.DT2_M_DEV_UC, EDeviceType.DT2_M_DEV_UP, EDeviceType.DT2_M_DEV_SP, EDeviceType.DT2_M_DEV_LP }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_230, EDeviceType.DT2_M_DEV_100, EDeviceType.DT2_M_DEV_400, EDeviceType.DT2_M_DEV_325V3 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_X5A, EDeviceType.DT2_M_IN_333mV, EDeviceType.DT2_M_IN_225mV }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1, EDeviceType.DT2_M_OUT_RI, EDeviceType.DT2_M_OUT_RR, EDeviceType.DT2_M_OUT_II, EDeviceType.DT2_M_OUT_V, EDeviceType.DT2_M_OUT_AA, EDeviceType.DT2_M_OUT_AT, EDeviceType.DT2_M_OUT_T, EDeviceType.DT2_M_OUT_W, EDeviceType.DT2_M_OUT_RV, EDeviceType.DT2_M_OUT_DT, EDeviceType.DT2_M_OUT_VT, EDeviceType.DT2_M_OUT_OI, EDeviceType.DT2_M_OUT_OIT, EDeviceType.DT2_M_OUT_AAOIT, EDeviceType.DT2_M_OUT_AAV, EDeviceType.DT2_M_OUT_AAOI, EDeviceType.DT2_M_OUT_AAVT, EDeviceType.DT2_M_OUT_FF }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N, EDeviceType.DT2_M_COM_M, EDeviceType.DT2_M_COM_4, EDeviceType.DT2_M_COM_E, EDeviceType.DT2_M_COM_EE, EDeviceType.DT2_M_COM_E4, EDeviceType.DT2_M_COM_EM, EDeviceType.DT2_M_COM_M4, EDeviceType.DT2_M_COM__LB, EDeviceType.DT2_M_COM_LBE, EDeviceType.DT2_M_COM_LB4, EDeviceType.DT2_M_COM_EE4, EDeviceType.DT2_M_COM_EEM, EDeviceType.DT2_M_COM_LBE4, EDeviceType.DT2_M_COM_LBEE, EDeviceType.DT2_M_COM_LBEE4, EDeviceType.DT2_M_COM_LBEEM, EDeviceType.DT2_M_COM_A, EDeviceType.DT2_M_COM_A4, EDeviceType.DT2_M_COM_LBA, EDeviceType.DT2_M_COM_LBA4 }, ref ret);
                        // Three values: COM_N1, COM_SD and COM_W2. The G3 stack's matching group
                        // lacks COM_W2.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N1, EDeviceType.DT2_M_COM_SD, EDeviceType.DT2_M_COM_W2 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_UMD }, ref ret);
                        break;
                    // DT1_SMCRTU7MG4 shares SMC134G4's groups from the DEV_230 group onward. It
                    // opens with DT2_M_DEV_5 as a single-value group, has no DT2_SMC_D group, and
                    // adds DT6_MOD_SP27 to its last group.
                    case EDeviceType.DT1_SMCRTU7MG4:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_5 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_230, EDeviceType.DT2_M_DEV_100, EDeviceType.DT2_M_DEV_400, EDeviceType.DT2_M_DEV_325V3 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_X5A, EDeviceType.DT2_M_IN_333mV, EDeviceType.DT2_M_IN_225mV }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1, EDeviceType.DT2_M_OUT_RI, EDeviceType.DT2_M_OUT_RR, EDeviceType.DT2_M_OUT_II, EDeviceType.DT2_M_OUT_V, EDeviceType.DT2_M_OUT_AA, EDeviceType.DT2_M_OUT_AT, EDeviceType.DT2_M_OUT_T, EDeviceType.DT2_M_OUT_W, EDeviceType.DT2_M_OUT_RV, EDeviceType.DT2_M_OUT_DT, EDeviceType.DT2_M_OUT_VT, EDeviceType.DT2_M_OUT_OI, EDeviceType.DT2_M_OUT_OIT, EDeviceType.DT2_M_OUT_AAOIT, EDeviceType.DT2_M_OUT_AAV, EDeviceType.DT2_M_OUT_AAOI, EDeviceType.DT2_M_OUT_AAVT, EDeviceType.DT2_M_OUT_FF }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N, EDeviceType.DT2_M_COM_M, EDeviceType.DT2_M_COM_4, EDeviceType.DT2_M_COM_E, EDeviceType.DT2_M_COM_EE, EDeviceType.DT2_M_COM_E4, EDeviceType.DT2_M_COM_EM, EDeviceType.DT2_M_COM_M4, EDeviceType.DT2_M_COM__LB, EDeviceType.DT2_M_COM_LBE, EDeviceType.DT2_M_COM_LB4, EDeviceType.DT2_M_COM_EE4, EDeviceType.DT2_M_COM_EEM, EDeviceType.DT2_M_COM_LBE4, EDeviceType.DT2_M_COM_LBEE, EDeviceType.DT2_M_COM_LBEE4, EDeviceType.DT2_M_COM_LBEEM, EDeviceType.DT2_M_COM_A, EDeviceType.DT2_M_COM_A4, EDeviceType.DT2_M_COM_LBA, EDeviceType.DT2_M_COM_LBA4 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_N1, EDeviceType.DT2_M_COM_SD, EDeviceType.DT2_M_COM_W2 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_SP27 }, ref ret);
                        break;
                    // DT2_4410 gets seven groups. DT5_SMC_RI sits inside an OUT_ group here, a DT5
                    // member among DT2_M_OUT_ values.
                    case EDeviceType.DT2_4410:
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMC_D }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_N1, EDeviceType.DT2_M_DEV_U, EDeviceType.DT2_M_DEV_L, EDeviceType.DT2_M_DEV_S }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N2, EDeviceType.DT2_M_OUT_D2 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1, EDeviceType.DT2_M_OUT_R1, EDeviceType.DT2_M_OUT_I1, EDeviceType.DT5_SMC_RI }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT5_SMP_N2, EDeviceType.DT2_SMP_A, EDeviceType.DT2_SMP_T }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N3, EDeviceType.DT2_M_OUT_A3 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // DT2_4000 gets seven groups. Three of them are single values: OUT_N1,
                    // DT5_SMP_N2 and OUT_N3.
                    case EDeviceType.DT2_4000:
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT2_SMC_D }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_S, EDeviceType.DT2_M_DEV_L }, ref ret);
                        // Three OUT values, DP, DA and DS, with no N-led member.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_DP, EDeviceType.DT2_M_OUT_DA, EDeviceType.DT2_M_OUT_DS }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N1 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT5_SMP_N2 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_OUT_N3 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        break;
                    // DT2_EMU3 gets four groups, two of them single-value.
                    case EDeviceType.DT2_EMU3:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_S }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_230 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIGIONS }, ref ret);
                        break;
                    // DT2_EMI12 gets five groups.
                    case EDeviceType.DT2_EMI12:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_S }, ref ret);
                        // Six IN values: 333mV, 100MA, 5RCM, FLEX, HALL and SIXL. DT2_EMIG4 uses
                        // the same list with X5A in front, seven in all.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_333mV, EDeviceType.DT2_M_IN_100MA, EDeviceType.DT2_M_IN_5RCM, EDeviceType.DT2_M_IN_FLEX, EDeviceType.DT2_M_IN_HALL, EDeviceType.DT2_M_IN_SIXL }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_G3 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_WOHNER }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_NGN, EDeviceType.DT6_MOD_DIGIONS, EDeviceType.DT6_MOD_SP21 }, ref ret);
                        break;
                    // Three labels share four groups. The second group is the single value
                    // DT2_M_IN_400.
                    case EDeviceType.DT2_EMU3G4:
                    case EDeviceType.DT2_EMS3G4:
                    case EDeviceType.DT2_EMA3G4:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_S }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_400 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_COM_EE, EDeviceType.DT2_M_COM_EEWU }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV }, ref ret);
                        break;
                    // DT2_EMIG4 gets four groups. Its last two groups match EMI12's two DT6_MOD_
                    // groups only in part: the UMD/HELV group is shorter, and the NGN/DIGIONS/SP21
                    // group is identical.
                    case EDeviceType.DT2_EMIG4:
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_DEV_S }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_M_IN_X5A, EDeviceType.DT2_M_IN_333mV, EDeviceType.DT2_M_IN_100MA, EDeviceType.DT2_M_IN_5RCM, EDeviceType.DT2_M_IN_FLEX, EDeviceType.DT2_M_IN_HALL, EDeviceType.DT2_M_IN_SIXL }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT1_None, EDeviceType.DT6_MOD_NGN, EDeviceType.DT6_MOD_DIGIONS, EDeviceType.DT6_MOD_SP21 }, ref ret);
                        break;
                    // DT1_KWZ5 gets seven groups built entirely from DT2_KWZ_ members, and none
                    // holds DT1_None.
                    case EDeviceType.DT1_KWZ5:
                        // Four values, _1 to _4. The next group lists its three members in the
                        // order 20, 10, 05.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_KWZ_MERENI_1, EDeviceType.DT2_KWZ_MERENI_2, EDeviceType.DT2_KWZ_MERENI_3, EDeviceType.DT2_KWZ_MERENI_4 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_KWZ_TRIDA_PRESNOSTI_20, EDeviceType.DT2_KWZ_TRIDA_PRESNOSTI_10, EDeviceType.DT2_KWZ_TRIDA_PRESNOSTI_05 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_KWZ_MERENI_PQ_A, EDeviceType.DT2_KWZ_MERENI_PQ_R, EDeviceType.DT2_KWZ_MERENI_PQ_C }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_KWZ_KOMUNIKACE_S, EDeviceType.DT2_KWZ_KOMUNIKACE_P, EDeviceType.DT2_KWZ_KOMUNIKACE_M, EDeviceType.DT2_KWZ_KOMUNIKACE_E }, ref ret);
                        // This group and the next both run from _0 to _3, four values each.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_KWZ_VSTUPU_0, EDeviceType.DT2_KWZ_VSTUPU_1, EDeviceType.DT2_KWZ_VSTUPU_2, EDeviceType.DT2_KWZ_VSTUPU_3 }, ref ret);
                        addDT_LineNameOption(new[] { EDeviceType.DT2_KWZ_VYSTUPU_0, EDeviceType.DT2_KWZ_VYSTUPU_1, EDeviceType.DT2_KWZ_VYSTUPU_2, EDeviceType.DT2_KWZ_VYSTUPU_3 }, ref ret);
                        // The single value DT2_KWZ_KMBa forms the last group.
                        addDT_LineNameOption(new[] { EDeviceType.DT2_KWZ_KMBa }, ref ret);
                        break;
                    // DT1_KM_GPRS has an explicit case with no calls, so it returns exactly what
                    // the object initializer set. The effect is the same as leaving it out of the
                    // switch.
                    case EDeviceType.DT1_KM_GPRS:
                        break;
                    // Five DT2_N_ labels with no calls. Like DT1_KM_GPRS, they return the object
                    // with only the four initial properties.
                    case EDeviceType.DT2_N_314:
                    case EDeviceType.DT2_N_206:
                    case EDeviceType.DT2_N_214:
                    case EDeviceType.DT2_N_106:
                    case EDeviceType.DT2_N_114:
                        break;
                    // Five more DT2_N_ labels with four-digit suffixes, also with no calls.
                    case EDeviceType.DT2_N_1312:
                    case EDeviceType.DT2_N_1206:
                    case EDeviceType.DT2_N_1214:
                    case EDeviceType.DT2_N_1106:
                    case EDeviceType.DT2_N_1114:
                        break;
                    // DT2_N_1414 sits alone over an empty body, with the same result as the stacks
                    // above.
                    case EDeviceType.DT2_N_1414:
                        break;
                    // DT2_ES_101_485_232Line has no calls and returns only the initial properties.
                    case EDeviceType.DT2_ES_101_485_232Line:
                        break;
                    // DT2_ES_01_Novar has no calls either. The NOVAR groups passed under
                    // DT1_M_NOVAR do not apply to it.
                    case EDeviceType.DT2_ES_01_Novar:
                        break;
                }
                // ret was passed by ref to every call, so what is returned is whatever the last
                // addDT_LineNameOption call left in the variable. When no call ran, it is the
                // object built by the initializer.
                return ret;
            }
            #endregion
        }
    }
}
